using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    // movement init
    [SerializeField]
    private float vSpeed = default;
    private float timer;
    private int speedTime;
    private float h;
    [SerializeField]
    private float hSpeed = default;

    [SerializeField]
    private int accel;

    // Start is called before the first frame update
    void Start()
    {
        // With the timer starting at accel, speedTime is 1 for the first 10 seconds and then grows
        // by 1 every 10 seconds without limit.
        accel = 10;
        vSpeed = 4f;
        timer = accel;
    }

    // Update is called once per frame
    void Update()
    {
        h = Input.GetAxis("Horizontal");

        hSpeed = 6f;

        Vector3 move = new Vector3(h * hSpeed, 0, vSpeed * speedTime);

        transform.Translate(move * Time.deltaTime);

        timer += Time.deltaTime;
        speedTime= Mathf.FloorToInt(timer) / accel;
    }
}
