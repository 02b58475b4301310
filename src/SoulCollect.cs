/*
 * Tracks the pure and evil souls the player carries, capped at maxSoul, and updates two fill bars
 * and a score label each frame. Soul triggers on layer 6 add pure souls and on layer 7 evil souls.
 * While inside a Border, layer 6 spends evil and layer 7 spends pure, one per cooldown. Each soul
 * spent scores a point and spawns the Evilest or Purest prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoulCollect : MonoBehaviour
{
    public float evilSoul;
    public float pureSoul;
    public float soul;

    public float maxSoul;

    public int score;

    public Image EvilBar;
    public Image PureBar;

    public Transform Purest;
    public Transform PurePosition;

    public Transform Evilest;
    public Transform EvilPosition;

    public Text scoreText;

    private bool canAbsorb = true;
    public float cooldown = 1;

    // Start is called before the first frame update
    void Start()
    {
        // Overrides whatever maxSoul the Inspector holds.
        maxSoul = 10;
    }

    // Update is called once per frame
    void Update()
    {
        soul = evilSoul + pureSoul;
        EvilBar.fillAmount = evilSoul / maxSoul;
        // PureBar fills to the combined total while EvilBar fills to the evil share. For example,
        // 3 evil, 2 pure and maxSoul 10 give 0.3 and 0.5.
        PureBar.fillAmount = (pureSoul + evilSoul) / maxSoul;
        scoreText.text = "Souls freed: " + score.ToString();
    }

    private void OnTriggerEnter(Collider other)
    {
        // The cap is checked against soul as last computed in Update, not recounted here.
        if (soul < maxSoul)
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
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Border") && evilSoul > 0 && other.gameObject.layer == 6 && canAbsorb)
        {
            evilSoul--;
            score++;
            // Passing a parent transform makes the spawned copy a child of EvilPosition.
            Instantiate(Evilest, EvilPosition); 
            StartCoroutine(TimerSoul());
        }

        if (other.gameObject.CompareTag("Border") && pureSoul > 0 && other.gameObject.layer == 7 && canAbsorb)
        {
            pureSoul--;
            score++;
            Instantiate(Purest, PurePosition);
            StartCoroutine(TimerSoul());
        }
    }
    IEnumerator TimerSoul()
    {
        
        // Clearing canAbsorb before the yield blocks every border absorption, of either kind,
        // until cooldown seconds pass.
        canAbsorb = false;  
        yield return new WaitForSeconds(cooldown);
        canAbsorb = true;
        
    }
}
