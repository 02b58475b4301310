// The host's part: the two scenes that the scripts load by name, built in code as the engine's
// scene files would build them. Missing art stays missing: objects and colliders only.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The game builder captures plain, so each later load of the game scene uses the value from
    /// the latest Register.
    /// </summary>
    public static void Register(bool plain)
    {
        SceneManager.Register("Menu", BuildMenu);
        SceneManager.Register("SceneTestValbetix", () => BuildGame(plain));
    }

    private static void BuildMenu()
    {
        Make("Menu", null).AddComponent<Menu>();
        WithChildren("CanvasMenu", true, "ButtonPlay", "ButtonCredit", "ButtonQuit");
        WithChildren("CanvasCredit", false, "TextCredit", "ButtonBack");
    }

    private static void BuildGame(bool plain)
    {
        // Prefabs stay under an inactive holder, out of the running scene.
        Transform prefabs = Make("Prefabs", null).transform;
        // Inactive through this holder, the prefabs are skipped by Find, Update and collisions.
        // Their own activeSelf stays true, so clones placed outside the holder are active.
        prefabs.gameObject.SetActive(false);

        // A Tile piece is 120 long: its trigger is at z 120, its obstacles at z 50 on x -5 and 5,
        // its souls at z 10 and 25, and its borders are 40 wide and 20 deep, centred at z 70 and
        // 100.
        GameObject tile = Make("Tile", prefabs, 0, 0, "Tile");
        Trigger(tile, 120);
        Obstacle(tile, -5, false);
        Obstacle(tile, 5, true);
        Group(tile, "GroundGroup", false);
        Group(tile, "DeathGroup", true);
        Box(Make("PureSoul", tile.transform, 0, 10, "Soul", 6), 1, 1);
        Box(Make("EvilSoul", tile.transform, 0, 25, "Soul", 7), 1, 1);
        // Each border shares a layer with one soul: 6 with PureSoul and 7 with EvilSoul.
        Box(Make("Border", tile.transform, 0, 70, "Border", 6), 40, 20);
        Box(Make("Border", tile.transform, 0, 100, "Border", 7), 40, 20);
        GameObject end = Make("End", prefabs, 0, 0, "EndTile");
        Trigger(end, 60);

        GameObject manager = Make("Manager", null);
        manager.AddComponent<TileManager>().tiles = new List<GameObject> { tile, end };
        manager.AddComponent<DimensionController>();
        manager.AddComponent<DualSceneLoader>();

        GameObject player = Make("Player", null, 0, 0, "Player");
        // The player's 1 by 1 box is what overlaps souls, borders, obstacles and triggers.
        Box(player, 1, 1);
        if (plain)
        {
            player.AddComponent<PlayerMovement>();
            player.AddComponent<PlayerCollect>();
        }
        else
        {
            player.AddComponent<TrainMovement>();
            SoulCollect souls = player.AddComponent<SoulCollect>();
            Transform hud = Make("CanvasHud", null).transform;
            // The HUD and the freed-effect templates exist only in the train build. Purest and
            // Evilest sit under the inactive holder, and the two positions move with the player at
            // x -1 and 1.
            souls.EvilBar = Make("EvilBar", hud).AddComponent<Image>();
            souls.PureBar = Make("PureBar", hud).AddComponent<Image>();
            souls.scoreText = Make("ScoreText", hud).AddComponent<Text>();
            souls.Purest = Make("Purest", prefabs).AddComponent<PureFreed>().transform;
            souls.Evilest = Make("Evilest", prefabs).AddComponent<EvilFreed>().transform;
            souls.PurePosition = Make("PurePosition", player.transform, -1, 0).transform;
            souls.EvilPosition = Make("EvilPosition", player.transform, 1, 0).transform;
        }

        WithChildren("CanvasGameOver", false, "TextGameOver", "ButtonMenu");
        // Both scenery sets start with all children shown. The Sky tag is what Host.Screen
        // searches for.
        WithChildren("GroundScenery", true, "Fields", "Houses").tag = "Ground";
        WithChildren("SkyScenery", true, "Clouds", "Spirits").tag = "Sky";
    }

    private static GameObject Make(string name, Transform parent, float x = 0, float z = 0,
        string tag = "Untagged", int layer = 0)
    {
        // Parent is set before localPosition, so x and z are offsets from the parent, and y is
        // always 0.
        GameObject obj = new GameObject(name) { tag = tag, layer = layer };
        obj.transform.parent = parent;
        obj.transform.localPosition = new Vector3(x, 0, z);
        return obj;
    }

    private static void Box(GameObject obj, float width, float depth)
    {
        // A height of 2 makes any two boxes at y 0 overlap in y, since the gap of 0 is under the
        // reach of (2 + 2) / 2 = 2. Only x and z then decide a contact.
        obj.AddComponent<BoxCollider>().size = new Vector3(width, 2, depth);
    }

    private static GameObject WithChildren(string name, bool shown, params string[] children)
    {
        GameObject canvas = Make(name, null);
        foreach (string child in children)
        {
            Make(child, canvas.transform).SetActive(shown);
        }
        return canvas;
    }

    // The EndTile trigger sits two levels below the piece's root, at its far end.
    private static void Trigger(GameObject piece, float length)
    {
        // The trigger's world z is the piece's z plus length: for a Tile laid at 240 it sits at
        // 360, spanning 40 in x.
        GameObject trigger = Make("Trigger", Make("Finish", piece.transform, 0, length).transform);
        trigger.AddComponent<EndTile>();
        Box(trigger, 40, 1);
    }

    private static void Obstacle(GameObject piece, float x, bool inDeathWorld)
    {
        GameObject obstacle = Make("Obstacle", piece.transform, x, 50);
        Box(obstacle, 2, 2);
        Set(obstacle.AddComponent<Obstacle>(), "inDeathWorld", inDeathWorld);
        Make("Sky", obstacle.transform);
        Make("Ground", obstacle.transform).SetActive(false);
    }

    private static void Group(GameObject piece, string name, bool onlyAffectDeathWorld)
    {
        GameObject group = Make(name, piece.transform);
        Set(group.AddComponent<TileDimension>(), "onlyAffectDeathWorld", onlyAffectDeathWorld);
        Make("Lights", group.transform);
        Make("Props", group.transform);
    }

    // Serialized private fields are set by name, as the engine's scene loader sets them.
    private static void Set(Component script, string field, object value)
    {
        // GetField sees only fields declared on the script's own type. A name it does not find
        // gives null, and SetValue then throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
