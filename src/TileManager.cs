/*
 * Builds the track by spawning pieces ahead along the z axis. Start splits the Inspector list into
 * normal tiles and end tiles by tag and spawns five pieces. After that, each passed end tile calls
 * DecreaseTileCount, which spawns one more. TileHandler places an end tile when the running total
 * is a nonzero multiple of six, and otherwise a normal tile. RngHandler picks a random prefab and
 * avoids repeating the index it returned last.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileManager : MonoBehaviour
{
    [SerializeField]
    private int difficultyLevel;
    [SerializeField]
    private int maxCountTile = 5;

    private int countTile;

    private int indexPreviousTile = -1;

    private int numberOfEndTilePast = 0;
    
    private int trackNumberOfTile;

    private Vector3 locationPreviousTile;

    public List<GameObject> tiles;

    private List<GameObject> instantiateTiles;
    private List<GameObject> endTiles;

    private System.Random rnd;

    // Start is called before the first frame update
    void Start()
    {
        rnd = new System.Random();
        instantiateTiles = new List<GameObject>();
        endTiles = new List<GameObject>();
        foreach (GameObject tile in tiles)
        {
            if (tile.tag == "Tile")
            {
                instantiateTiles.Add(tile);
            }
            else if (tile.tag == "EndTile")
            {
                endTiles.Add(tile);
            }
        }
        for (int i = 0; i < 5; i++)
        {
            TileHandler();
        }
    }

    private void TileHandler()
    {

        // trackNumberOfTile counts every piece placed: pieces 0 to 5 are normal tiles, piece 6 is
        // an end tile, then pieces 12, 18 and so on.
        if (trackNumberOfTile != 0 && trackNumberOfTile % 6 == 0)
        {
            LoadEndTile();
            numberOfEndTilePast++;
        }
        else
        {
            LoadTile();
        }
        countTile++;
        trackNumberOfTile++;
        if (numberOfEndTilePast > 2)
        {

            maxCountTile = 3;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LoadTile()
    {
        if (instantiateTiles.Count > 0)
        {
            int index = RngHandler(instantiateTiles);
            // A normal tile goes 120 units past the placement point, and the point then advances
            // by the same 120.
            Instantiate(instantiateTiles[index], locationPreviousTile + new Vector3(0, 0, 120), Quaternion.identity);
            locationPreviousTile += new Vector3(0, 0, 120);
        }
    }

    void LoadEndTile()
    {
        if (endTiles.Count > 0)
        {
            int index = RngHandler(endTiles);
            Instantiate(endTiles[index], locationPreviousTile + new Vector3(0, 0, 120), Quaternion.identity);
            // An end tile also goes 120 units ahead, but the point advances only 60. With the
            // point at P, the end tile lands at P+120 and the next piece at P+180, only 60 beyond
            // it.
            locationPreviousTile += new Vector3(0, 0, 60);
        }
    }

    int RngHandler(List<GameObject> gameObjects)
    {
        // indexPreviousTile is shared by both lists, so an index picked from one list also steers
        // the next pick from the other. With a single prefab the loop stops rerolling and that
        // index repeats.
        int rand = rnd.Next(0, gameObjects.Count);
        if (rand == indexPreviousTile)
        {
            while (rand == indexPreviousTile && gameObjects.Count > 1)
            {
                rand = rnd.Next(0, gameObjects.Count);
            }
        }
        indexPreviousTile = rand;
        return rand;
    }

    public void DecreaseTileCount()
    {
        // Lowered here and raised again by TileHandler, so countTile ends at its previous value.
        countTile--;
        TileHandler();
    }
}
