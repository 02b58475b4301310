// The host's part: opens the menu, reads commands, runs frames of 0.02 s and prints what a screen
// would show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main(string[] args)
    {
        Console.WriteLine(Start(args.Contains("plain")));
        string line;
        // The loop stops at end of input, or once a command's frame has made a script call
        // Application.Quit and that command's screen has been printed.
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line.Trim()));
        }
    }

    public static string Start(bool plain)
    {
        Scenes.Register(plain);
        // Input axes are static and outlast a scene, so each start clears any steering left from
        // an earlier run.
        Input.SetAxis("Horizontal", 0);
        SceneManager.LoadScene("Menu");
        // LoadScene only marks the menu as pending. This step builds it at its end, and Frame adds
        // the menu's first frame when the active scene's name changes.
        Frame();
        return Screen();
    }

    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length == 2 ? words[1] : "";
        // With the invariant culture, "0.5" parses the same under any locale. An empty argument
        // fails to parse, so isNumber is false unless the command has two words.
        bool isNumber = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
        // A click whose method no script declares falls through the other branches and is reported
        // as an unknown command.
        if (words.Length == 2 && words[0] == "click" && Click(argument))
        {
            Frame();
        }
        else if (line == "press space")
        {
            // The key counts as down for this one frame only, because Input.EndFrame clears it at
            // the end of the step.
            Input.PressKey(KeyCode.Space);
            Frame();
        }
        else if (words.Length == 2 && words[0] == "steer" && isNumber)
        {
            // Steering only sets the axis and runs no frame. Any number is taken, and it lasts
            // until changed.
            Input.SetAxis("Horizontal", number);
        }
        else if (words.Length == 2 && words[0] == "wait" && isNumber)
        {
            // Seconds become whole frames of 0.02 s: wait 1 runs 50 and wait 0.4 runs 20. A frame
            // that loads a scene adds one more step.
            for (int i = 0; i < Math.Round(number / 0.02f); i++)
            {
                Frame();
            }
        }
        else
        {
            return "unknown command: " + line + " (click METHOD, press space, steer -1|0|1, wait SECONDS)";
        }
        return Screen();
    }

    // A frame that loads a scene is followed by the new scene's first frame.
    private static void Frame()
    {
        string scene = SceneManager.GetActiveScene().name;
        Engine.Step(0.02f);
        if (SceneManager.GetActiveScene().name != scene)
        {
            // LoadPending built the new scene at the end of the first step. This step sends Awake,
            // Start and one Update to its behaviours before Screen reads it.
            Engine.Step(0.02f);
        }
    }

    private static bool Click(string method)
    {
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            // DeclaredOnly skips inherited methods. The first script, in scene order, that
            // declares a public parameterless method of this name is the only one invoked.
            MethodInfo button = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (button != null && button.GetParameters().Length == 0)
            {
                button.Invoke(script, null);
                return true;
            }
        }
        return false;
    }

    public static string Screen()
    {
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            return "menu: " + Shown("CanvasMenu") + " | credit: " + Shown("CanvasCredit") + (Application.quitCalled ? " | quit" : "");
        }
        // Outside the menu, Player, Manager, CanvasGameOver and a Sky-tagged object must exist and
        // be active, since Find and the tag search see only active objects.
        Transform player = GameObject.Find("Player").transform;
        SoulCollect souls = player.GetComponent<SoulCollect>();
        PlayerCollect counter = player.GetComponent<PlayerCollect>();
        string screen = string.Format(CultureInfo.InvariantCulture, "t={0:0.00} x={1:0.00} z={2:0.00} world={3} moving={4} ",
            Time.time, player.position.x, player.position.z,
            GameObject.Find("Manager").GetComponent<DimensionController>().GetGameStateWorld() ? "other" : "ground",
            player.GetComponent<TrainMovement>() != null || player.GetComponent<PlayerMovement>() != null ? "yes" : "no");
        // A null SoulCollect means the plain build, whose PlayerCollect has no bars, text or freed
        // effects.
        screen += souls != null
            ? $"souls pure={souls.pureSoul} evil={souls.evilSoul} freed={souls.score} \"{souls.scoreText.text}\" "
                + $"bars evil={souls.EvilBar.fillAmount:0.0} pure={souls.PureBar.fillAmount:0.0} "
                + $"effects={UnityEngine.Object.FindObjectsOfType<PureFreed>().Length + UnityEngine.Object.FindObjectsOfType<EvilFreed>().Length}"
            : $"souls pure={counter.pureSoul} evil={counter.evilSoul} freed={counter.score}";
        screen += "\ntrack:";
        Transform piece = null;
        foreach (GameObject tile in GameObject.FindGameObjectsWithTag("Tile").Concat(GameObject.FindGameObjectsWithTag("EndTile"))
            .OrderBy(t => t.transform.position.z))
        {
            float z = tile.transform.position.z;
            screen += " " + tile.tag + "@" + z;
            // A Tile spans 120 along z and an EndTile 60, matching their trigger distances in
            // Scenes. With the player at z 150, the Tile at 120 is chosen because 120 <= 150 <
            // 240.
            if (z <= player.position.z && player.position.z < z + (tile.tag == "Tile" ? 120 : 60))
            {
                piece = tile.transform;
            }
        }
        screen += " | scenery: " + (GameObject.FindGameObjectsWithTag("Sky")[0].transform.GetChild(0).gameObject.activeSelf ? "Sky" : "Ground");
        for (int i = 0; piece != null && i < piece.childCount; i++)
        {
            Transform part = piece.GetChild(i);
            if (part.GetComponent<Obstacle>() != null)
            {
                screen += $" | obstacle x={part.position.x} collider={(part.GetComponent<BoxCollider>().enabled ? "on" : "off")} shows={Shown(part)}";
            }
            else if (part.GetComponent<TileDimension>() != null)
            {
                screen += $" | {part.name}={(part.GetChild(0).gameObject.activeSelf ? "shown" : "hidden")}";
            }
        }
        return screen + " | game over: " + Shown(GameObject.Find("CanvasGameOver").transform);
    }

    private static string Shown(string canvas)
    {
        return Shown(GameObject.Find(canvas).transform);
    }

    /// <summary>
    /// Only each child's own activeSelf counts, not its parent's. "-" stands for no active child.
    /// </summary>
    private static string Shown(Transform parent)
    {
        string shown = string.Join(" ", Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
            .Where(child => child.gameObject.activeSelf).Select(child => child.name));
        return shown == "" ? "-" : shown;
    }
}
