/*
 * Drives the example end to end through Host: each test starts the menu, often clicks LoadGame,
 * then waits, steers or presses space, and checks positions, piece layout, world state and soul
 * counts read straight from the scene. Track lists pieces as tag@z by distance. World packs the
 * dimension flag, both scenery sets and the newest Tile's obstacles and groups into activeSelf
 * values. The engine, input and scene state are static and shared, so tests run one at a time and
 * each rebuilds its scene through Host.Start. Time.time is never reset, and the checks go by
 * distances and counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the example's scenes through the host's commands, as a user would.
public class JobTests
{
    /// <summary>
    /// Start gives the menu its first frame. The click's frame then loads the game scene, and Host
    /// adds that scene's first frame before returning.
    /// </summary>
    private static void Play(bool plain = false)
    {
        Host.Start(plain);
        Host.Run("click LoadGame");
    }

    private static Transform Player()
    {
        return GameObject.Find("Player").transform;
    }

    private static SoulCollect Souls()
    {
        return Player().GetComponent<SoulCollect>();
    }

    private static string Track()
    {
        return string.Join(" ", GameObject.FindGameObjectsWithTag("Tile").Concat(GameObject.FindGameObjectsWithTag("EndTile"))
            .OrderBy(t => t.transform.position.z).Select(t => t.tag + "@" + t.transform.position.z));
    }

    private static string Shown(string name)
    {
        return Shown(GameObject.Find(name).transform);
    }

    private static string Shown(Transform parent)
    {
        // Unlike Host.Shown, this gives each child's activeSelf as True or False, in child order.
        return string.Join(" ", Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject.activeSelf));
    }

    // The world, the scenery groups, and the obstacles and tile groups of the newest piece.
    private static string World()
    {
        string world = GameObject.Find("Manager").GetComponent<DimensionController>().GetGameStateWorld()
            + " | sky " + Shown("SkyScenery") + " | ground " + Shown("GroundScenery");
        // Newest means the Tile with the greatest z; EndTiles are left out.
        Transform piece = GameObject.FindGameObjectsWithTag("Tile").OrderBy(t => t.transform.position.z).Last().transform;
        for (int i = 0; i < piece.childCount; i++)
        {
            Transform part = piece.GetChild(i);
            if (part.GetComponent<Obstacle>() != null)
            {
                world += " | obstacle " + part.GetComponent<BoxCollider>().enabled + " " + Shown(part);
            }
            else if (part.GetComponent<TileDimension>() != null)
            {
                world += " | " + part.name + " " + Shown(part);
            }
        }
        return world;
    }

    [Fact]
    public void PlayLoadsTheGameSceneAndTheRunBegins()
    {
        Play();
        Assert.Equal("SceneTestValbetix", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("CanvasMenu"));
        Host.Run("wait 1");
        // After 50 frames, a z between 14 and 16 means about 15 units per second at the start.
        Assert.InRange(Player().position.z, 14, 16);
    }

    [Fact]
    public void CreditsShowAndBackShowsTheMenu()
    {
        Host.Start(false);
        Host.Run("click ShowCredit");
        Assert.Equal("False False False", Shown("CanvasMenu"));
        Assert.Equal("True True", Shown("CanvasCredit"));
        Host.Run("click ShowMenu");
        Assert.Equal("True True True", Shown("CanvasMenu"));
        Assert.Equal("False False", Shown("CanvasCredit"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Host.Start(false);
        Host.Run("click Quit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void TrainRunsForwardAndSteers()
    {
        Play();
        Host.Run("steer 1");
        Host.Run("wait 1");
        Assert.InRange(Player().position.z, 14, 16);
        // Full steer for one second moves the train about 12 in x.
        Assert.InRange(Player().position.x, 11.5, 12.5);
    }

    [Fact]
    public void TrainStopsSteppingUpAtItsCap()
    {
        Play();
        Host.Run("wait 200");
        float z = Player().position.z;
        Host.Run("wait 10");
        // After 200 s the train holds at about 60 units per second, which is 600 over the next 10
        // s.
        Assert.InRange(Player().position.z - z, 599, 601);
    }

    [Fact]
    public void PlainRunnerRunsAndStepsUpWithoutLimit()
    {
        Play(true);
        Host.Run("steer 1");
        Host.Run("wait 0.5");
        Host.Run("steer 0");
        Host.Run("wait 0.5");
        // Half a second steered and half a second straight give about 4 forward and 3 sideways.
        // After 50 s more, the plain runner covers about 24 per second.
        Assert.InRange(Player().position.z, 3.5, 4.5);
        Assert.InRange(Player().position.x, 2.5, 3.5);
        Host.Run("wait 50");
        float z = Player().position.z;
        Host.Run("wait 1");
        Assert.InRange(Player().position.z - z, 23.5, 24.5);
    }

    [Fact]
    public void PassedPieceGoesTwoSecondsAfterItsTriggerAndANewOneIsLaid()
    {
        Play();
        Host.Run("wait 1");
        // One second in, five pieces lie 120 apart from z 120. They are unchanged 16.7 s later,
        // and half a second after that the first is gone and a new one is laid at 720.
        Assert.Equal("Tile@120 Tile@240 Tile@360 Tile@480 Tile@600", Track());
        Host.Run("wait 16.7");
        Assert.Equal("Tile@120 Tile@240 Tile@360 Tile@480 Tile@600", Track());
        Host.Run("wait 0.5");
        Assert.Equal("Tile@240 Tile@360 Tile@480 Tile@600 Tile@720", Track());
    }

    [Fact]
    public void EndPiecesAreNumberSixAndTwelveAndTheNextPieceIsLaidSixtyNearer()
    {
        Play();
        Host.Run("wait 35");
        // The EndTile at 840 is only 60 long, so the next Tile starts at 900 rather than 960.
        Assert.Equal("Tile@480 Tile@600 Tile@720 EndTile@840 Tile@900", Track());
        Host.Run("wait 31");
        Assert.Equal("Tile@1140 Tile@1260 Tile@1380 EndTile@1500 Tile@1560", Track());
    }

    [Fact]
    public void SpaceFlipsTheWorldAndBack()
    {
        Play();
        Host.Run("wait 1");
        // This reads as: ground world, sky hidden and ground shown. Both obstacles show Sky and
        // hide Ground, with the first collider on and the second off. GroundGroup is shown and
        // DeathGroup hidden.
        string ground = "False | sky False False | ground True True | obstacle True True False | obstacle False True False"
            + " | GroundGroup True True | DeathGroup False False";
        Assert.Equal(ground, World());
        Host.Run("press space");
        Assert.Equal("True | sky True True | ground False False | obstacle False False True | obstacle True False True"
            + " | GroundGroup False False | DeathGroup True True", World());
        Host.Run("press space");
        Assert.Equal(ground, World());
    }

    [Fact]
    public void PieceLaidInTheOtherWorldStartsInItsState()
    {
        Play();
        Host.Run("press space");
        Host.Run("wait 18.5");
        Assert.EndsWith("Tile@720", Track());
        // The Tile laid at 720 after the flip matches the other world from the start.
        Assert.EndsWith("GroundGroup False False | DeathGroup True True", World());
    }

    [Fact]
    public void SolidObstacleEndsTheRun()
    {
        Play();
        Host.Run("steer -1");
        // Twenty frames at the 12 per second of full steer bring x near -4.8, within the 1.5 reach
        // of the obstacle at x -5 and z 170.
        Host.Run("wait 0.4");
        Host.Run("steer 0");
        Host.Run("wait 12");
        float z = Player().position.z;
        Host.Run("wait 1");
        Assert.Equal(z, Player().position.z);
        Assert.Null(Player().GetComponent<TrainMovement>());
        Assert.Equal("True True", Shown("CanvasGameOver"));
    }

    [Fact]
    public void GameOverButtonGoesBackToTheMenu()
    {
        Play();
        Host.Run("click LoadMenu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal("True True True", Shown("CanvasMenu"));
    }

    [Fact]
    public void SoulsAreCollectedAndFreedAtBordersForPoints()
    {
        Play();
        Host.Run("wait 10");
        // By 10 s one soul of each kind is held, and 3.5 s later the first border has freed the
        // evil one.
        Assert.Equal((1f, 1f), (Souls().pureSoul, Souls().evilSoul));
        Host.Run("wait 3.5");
        Assert.Equal((1f, 0f, 1), (Souls().pureSoul, Souls().evilSoul, Souls().score));
        Assert.Equal((0f, 0.1f), (Souls().EvilBar.fillAmount, Souls().PureBar.fillAmount));
        Assert.Single(Object.FindObjectsOfType<EvilFreed>());
        Host.Run("wait 2");
        Assert.Equal((0f, 2), (Souls().pureSoul, Souls().score));
        Assert.Equal("Souls freed: 2", Souls().scoreText.text);
        Assert.Empty(Object.FindObjectsOfType<EvilFreed>());
        Assert.Single(Object.FindObjectsOfType<PureFreed>());
        Host.Run("wait 3");
        Assert.Empty(Object.FindObjectsOfType<PureFreed>());
    }

    [Fact]
    public void NoSoulIsCollectedPastTen()
    {
        Play();
        // Together 5 and 5 make ten, so neither soul on the first piece is taken.
        Souls().pureSoul = 5;
        Souls().evilSoul = 5;
        Host.Run("wait 10");
        Assert.Equal((5f, 5f), (Souls().pureSoul, Souls().evilSoul));
    }

    [Fact]
    public void BorderFreesOneSoulPerCooldown()
    {
        Play();
        Souls().evilSoul = 5;
        Host.Run("wait 13.5");
        // The 5 set plus the one picked up make 6. Two are freed in the single border pass,
        // leaving 4 and a score of 2.
        Assert.Equal((4f, 2), (Souls().evilSoul, Souls().score));
    }

    [Fact]
    public void BorderFreesOnlyTheSoulOfItsLayer()
    {
        Play();
        Host.Run("wait 10");
        // With no evil soul left, the first border frees nothing; the pure soul goes at the next
        // border.
        Souls().evilSoul = 0;
        Host.Run("wait 3.5");
        Assert.Equal((1f, 0), (Souls().pureSoul, Souls().score));
        Host.Run("wait 2");
        Assert.Equal((0f, 1), (Souls().pureSoul, Souls().score));
    }

    [Fact]
    public void PlainCounterStartsWithTwoAndFreesForPoints()
    {
        Play(true);
        PlayerCollect souls = Player().GetComponent<PlayerCollect>();
        // The plain counter starts at two of each. Within 30 s two of each have been freed, for 4
        // points.
        Assert.Equal((2, 2, 0), (souls.pureSoul, souls.evilSoul, souls.score));
        Host.Run("wait 23");
        Assert.Equal((3, 3), (souls.pureSoul, souls.evilSoul));
        Host.Run("wait 7");
        Assert.Equal((1, 1, 4), (souls.pureSoul, souls.evilSoul, souls.score));
    }
}
