/*
 * Counts souls the player picks up and spends them at borders. Entering a Soul trigger on layer 6
 * adds a pure soul, and on layer 7 an evil soul, and the pickup is destroyed. While inside a
 * Border trigger, a layer 6 border takes an evil soul and a layer 7 border takes a pure soul, each
 * for one point. TimerSoul then blocks absorbing for cooldown seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCollect : MonoBehaviour
{
    public int evilSoul;
    public int pureSoul;
    public int soul;

    public int score;

    private bool canAbsorb = true;
    public float cooldown = 1;

    // Start is called before the first frame update
    void Start()
    {
        evilSoul = 2;
        pureSoul = 2;
        // soul is computed only here, so later pickups and absorptions do not change it.
        soul = evilSoul + pureSoul;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Soul") && other.gameObject.layer == 6)
        {
            pureSoul++;
            Destroy(other.gameObject);
        }

        if (other.gameObject.CompareTag("Soul") && other.gameObject.layer == 7)
        {
            evilSoul++;
            Destroy(other.gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Border") && evilSoul > 0  && other.gameObject.layer == 6 && canAbsorb)
        {
            evilSoul--;
            score++;
            // StartCoroutine runs TimerSoul up to its first yield at once, so canAbsorb is already
            // false when the second check runs.
            StartCoroutine(TimerSoul());
        }

        if (other.gameObject.CompareTag("Border") && pureSoul > 0 &&  other.gameObject.layer == 7 && canAbsorb)
        {
            pureSoul--;
            score++;
            StartCoroutine(TimerSoul());
        }
    }
    IEnumerator TimerSoul()
    {
        canAbsorb = false;  
        yield return new WaitForSeconds(cooldown);
        canAbsorb = true;
    }
}
