using UnityEngine;

/// <summary>
/// Shows or hides all children depending on the current world; onlyAffectDeathWorld marks the world
/// in which the children start visible.
/// </summary>
public class TileDimension : MonoBehaviour
{
    [SerializeField]
    private bool onlyAffectDeathWorld = false;
    private bool toggleTile = false;

    private bool isInitiate = false;

    private DimensionController manager;
    // Start is called before the first frame update
    void Start()
    {
        Initiate();
    }

    public void Initiate()
    {
        if (!isInitiate)
        {
            isInitiate = true;
            toggleTile = true;
            manager = GameObject.Find("Manager").GetComponent<DimensionController>();
            // If the current world differs from the tile's own, the children are hidden right
            // away; otherwise they stay as authored until the next switch.
            if (manager.GetGameStateWorld() != onlyAffectDeathWorld)
            {
                toggleTile = true;
                SwitchTileDimension();
            }
            manager.AddTileDimension(this.gameObject);
        }
    }

    /// <summary>
    /// Alternates on every call: with toggleTile true the children are hidden, then the flag flips
    /// so the next call shows them.
    /// </summary>
    public void SwitchTileDimension()
    {
        if (toggleTile)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                gameObject.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        toggleTile = !toggleTile;
    }
}
