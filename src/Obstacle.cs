/*
 * Obstacle that belongs to one of the two worlds. On start it registers with the
 * DimensionController on the object named Manager. Each world switch flips its BoxCollider and
 * shows either its child named Sky or its child named Ground. When the Player enters its trigger,
 * the player's TrainMovement is removed and the children of CanvasGameOver are shown.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    [SerializeField]
    private bool inDeathWorld = false;
    private bool loadSky = false;

    private BoxCollider obstacleHitbox;
    private MeshRenderer obstacleMeshRenderer;
    private DimensionController manager;
    private bool isInitiate = false;

    void Start()
    {
        InitiateObstacle();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            // Removing TrainMovement stops the player's forward and sideways motion, but the
            // player object itself remains.
            Destroy(other.transform.GetComponent<TrainMovement>());
            GameObject gameOverCanvas = GameObject.Find("CanvasGameOver");
            for (int i = 0; i < gameOverCanvas.transform.childCount; i++)
            {
                gameOverCanvas.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    public void SwitchObstacleDimension()
    {
        // The collider flips on every call whatever loadSky holds, so collider state and the shown
        // child alternate together.
        obstacleHitbox.enabled = !obstacleHitbox.enabled;

        if (loadSky)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name == "Sky")
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                } else if (transform.GetChild(i).name == "Ground")
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).name == "Sky")
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
                else if (transform.GetChild(i).name == "Ground")
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }

        }
        loadSky = !loadSky;
    }

    /// <summary>
    /// Public and guarded by isInitiate, so an early call followed by Start registers the obstacle
    /// only once.
    /// </summary>
    public void InitiateObstacle()
    {
        if (!isInitiate)
        {
            isInitiate = true;
            obstacleHitbox = transform.GetComponent<BoxCollider>();
            obstacleMeshRenderer = transform.GetComponent<MeshRenderer>();
            manager = GameObject.Find("Manager").GetComponent<DimensionController>();
            manager.AddObstacle(this.gameObject);
            // With inDeathWorld set, loadSky becomes true and the immediate switch disables the
            // collider, shows Sky, hides Ground and leaves loadSky false. The next world switch
            // then enables the collider and shows Ground.
            if (inDeathWorld)
            {
                loadSky = inDeathWorld;
                SwitchObstacleDimension();

            }
        }
    }
}
