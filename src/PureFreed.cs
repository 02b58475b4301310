using UnityEngine;

public class PureFreed : MonoBehaviour
{
    private float h;
    private float hSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame repeats the three-second Destroy request, so the object is gone roughly three
        // seconds after it first updates.
        Destroy(gameObject, 3);
    }
}
