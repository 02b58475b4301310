/*
 * When the player enters this trigger, waits two seconds, has the TileManager on the object named
 * Manager lower its count and spawn a new piece, then destroys this object's grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndTile : MonoBehaviour
{
    private TileManager manager;
    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.Find("Manager").GetComponent<TileManager>();
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            StartCoroutine(SelfDestruct());
        }
    }

    IEnumerator SelfDestruct()
    {
        yield return new WaitForSeconds(2.0f);
        manager.DecreaseTileCount();
        Destroy(this.transform.parent.gameObject.transform.parent.gameObject);
    }
}
