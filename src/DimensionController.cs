/*
 * Switches the game between two worlds. Pressing Space calls Switch, which flips inOtherWorld, has
 * the DualSceneLoader on the same object swap its ground and sky views, and tells each registered
 * obstacle and tile to switch. Obstacles and tiles add themselves when they start, and tiles read
 * GetGameStateWorld to match the current world.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DimensionController : MonoBehaviour
{
    private DualSceneLoader dual;

    private List<GameObject> obstacles;
    private List<GameObject> tilesDimension;

    private bool inOtherWorld;
    /// <summary>
    /// The lists are created in Awake so they exist before other objects' Start methods register
    /// with them.
    /// </summary>
    private void Awake()
    {
        inOtherWorld = false;
        tilesDimension = new List<GameObject>();
        dual = transform.GetComponent<DualSceneLoader>();
        obstacles = new List<GameObject>();
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Switch();
        }
    }

    public void Switch()
    {
        inOtherWorld = !inOtherWorld;
        dual.SwitchScene();
        // Registered objects are never removed; destroyed ones compare equal to null in Unity and
        // are skipped.
        foreach (GameObject obs in obstacles)
        {
            if (obs != null)
            {
                obs.GetComponent<Obstacle>().SwitchObstacleDimension();
            }
        }
        foreach (GameObject tiles in tilesDimension)
        {
            if (tiles != null)
            {
                tiles.GetComponent<TileDimension>().SwitchTileDimension();
            }
        }
    }

    public bool GetGameStateWorld()
    {
        return inOtherWorld;
    }

    public void AddTileDimension(GameObject gameObject)
    {
        tilesDimension.Add(gameObject);
    }

    public void AddObstacle(GameObject gameObject)
    {
        obstacles.Add(gameObject);
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
