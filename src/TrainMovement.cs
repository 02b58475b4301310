/*
 * Moves the player each frame. Sideways speed comes from the Horizontal axis at 12 units per
 * second. Forward speed is vSpeed times a step that grows by one every accel seconds, until that
 * product reaches maxSpeed.
 */
using UnityEngine;

public class TrainMovement : MonoBehaviour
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

    [SerializeField]
    private float maxSpeed = default;

    // Start is called before the first frame update
    void Start()
    {
        accel = 50;
        vSpeed = 15f;
        maxSpeed = 50;
        // Starting timer at accel makes speedTime 1 after the first frame; that first frame itself
        // moves with speedTime 0.
        timer = accel;
    }

    // Update is called once per frame
    void Update()
    {
        h = Input.GetAxis("Horizontal");

        hSpeed = 12f;

        Vector3 move = new Vector3(h * hSpeed, 0, vSpeed * speedTime);

        transform.Translate(move * Time.deltaTime);

        // The limit is checked before growing. With vSpeed 15, speed goes 15, then 30 and 45, and
        // reaches 60 about 150 seconds in, where it stops.
        if (speedTime * vSpeed < maxSpeed)
        {
            timer += Time.deltaTime;
            speedTime = Mathf.FloorToInt(timer) / accel;
        }
    }
}
