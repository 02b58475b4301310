using UnityEngine;

public class EvilFreed : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Calling Destroy again each frame only reschedules the same removal; the object
        // disappears about three seconds after its first frame.
        Destroy(gameObject, 3);
    }
}
