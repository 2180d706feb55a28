// One test a job of ../shared/jobs.md, then the rules they rest on. Each opens a scene as example/ builds it
// and drives it through example/'s commands, as a user would; the engine's state is static, so one at a time.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine's static state (Host's lists, Time.timeScale, AudioListener.volume,
/// PlayerPrefs and the ad counter), which is why the assembly attribute runs them one at a time and
/// each test begins with Open.
/// </summary>
public class GameTests
{
    static void Open(string scene)
    {
        Scenes.Use();
        (Time.timeScale, AudioListener.volume, Host.QuitRequested) = (1, 1, false);
        // Host.Load destroys the old scene's objects, drops its coroutines and builds the new
        // scene at once, not at the end of a frame. PlayerPrefs are not reset, so a test that
        // needs a saved level sets it before calling Open.
        Host.Load(scene);
    }

    /// <summary>
    /// The commands run in the given order through Program.Command, so each one sees the state the
    /// earlier ones left.
    /// </summary>
    static void Do(params string[] commands) => Array.ForEach(commands, Program.Command);
    static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();
    static Transform Obj(string name) => GameObject.Find(name)?.transform;
    static string Active => SceneManager.GetActiveScene().name;
    static int Ads => ExternalAndroidController.Inter.adsShown;
    static readonly string[] Runners = { "Player", "Red", "Green", "Blue" };
    /// <summary>
    /// The player carries a PlayerController and the other runners an AIController; when the first
    /// lookup yields null, the ?? falls through to the second.
    /// </summary>
    static int Rank(string name) => Obj(name).GetComponent<PlayerController>()?.rank ?? Obj(name).GetComponent<AIController>().rank;

    // A user's race: one click before each wall.
    static void RaceWithClicks(float seconds)
    {
        var player = Obj("Player");
        // There is one command per iteration, 60 for each second of race time, so 2.5 seconds
        // makes 150 commands.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            // This is true past x = 27 on the side the runner is heading toward. Facing +x at x =
            // 27.5 gives 27.5 > 27, and facing -x at x = -28 gives 28 > 27; just after turning
            // round at x = 28, it gives -28, so there is no click.
            bool nearWall = player.forward.x * player.position.x > 27;
            // A click goes only to a grounded runner near a wall; otherwise the iteration waits
            // about one 60 Hz frame.
            Do(nearWall && player.GetComponent<CharacterController>().isGrounded ? "click" : "wait 0.0167");
        }
    }

    [Fact]
    public void SplashShowsAnAdAndOpensTheMenuAfterOneSecond()
    {
        Open("Splash");
        int ads = Ads;
        // After 0.9 seconds the ad has been counted but the scene has not changed; the next 0.2
        // seconds bring the total to 1.1, so the switch falls between the two checks.
        Do("wait 0.9");
        Assert.Equal((ads + 1, "Splash"), (Ads, Active));
        Do("wait 0.2");
        Assert.Equal("StartScene", Active);
    }

    [Fact]
    public void MenuClearsProgressExitQuitsAndPlayOpensLevelTwoWithAnAd()
    {
        PlayerPrefs.SetInt("CurrentLevel", 4);
        Open("StartScene");
        Do("wait 0.1");
        var menu = Find<MenuScript>();
        Assert.Equal(("1", "2"), (menu.currentLevel.text, menu.nextLevel.text));
        // Assert.Same compares references, so the slot must hold the very sprite stored in the
        // menu's field.
        Assert.Same(menu.filledImg1, menu.fillImg1.sprite);
        Do("press Exit");
        Assert.True(Host.QuitRequested);

        Host.QuitRequested = false;
        int ads = Ads;
        Do("press Play");
        Assert.Same(menu.filledImg2, menu.fillImg2.sprite);
        Assert.Equal(("2", ads + 1), (Active, Ads));
    }

    [Fact]
    public void PlayShowsNoAdOutsideTheAdPackage()
    {
        Open("StartScene");
        Do("wait 0.1");
        int ads = Ads;
        // A value other than the single named member makes the game type differ from GUANGGAOBAO.
        // The finally block restores it because Inter is one static instance that every test
        // shares.
        ExternalAndroidController.Inter.G_gameType = (ExternalAndroidController.GameType)1;
        try { Do("press Play"); }
        finally { ExternalAndroidController.Inter.G_gameType = ExternalAndroidController.GameType.GUANGGAOBAO; }
        Assert.Equal(("2", ads), (Active, Ads));
    }

    [Fact]
    public void SoundSwitchTurnsTheSoundOffAndOnAgainWithItsIcon()
    {
        Open("StartScene");
        Do("wait 0.1");
        var sound = Find<AudioSwitch>();
        var icon = sound.GetComponent<UnityEngine.UI.Image>();
        Assert.Same(sound.Switch[0], icon.sprite);
        Do("press OnOpenAudio");
        Assert.Equal((0f, sound.Switch[1]), (AudioListener.volume, icon.sprite));
        // A second press must return both the volume and the icon to their starting values.
        Do("press OnOpenAudio");
        Assert.Equal((1f, sound.Switch[0]), (AudioListener.volume, icon.sprite));
    }

    [Fact]
    public void PlayButtonShrinksToHalfAndGrowsBackOverAndOver()
    {
        Open("StartScene");
        var button = Obj("PlayButton");
        // The checks follow one timeline: full size at 0.45 seconds, about half at 1.93, full
        // again at 3.43 and shrinking once more at 4.43.
        Do("wait 0.45");
        Assert.Equal(1f, button.localScale.x);
        Do("wait 1.48");
        Assert.Equal(0.5f, button.localScale.x, 0.02f);
        Do("wait 1.5");
        Assert.Equal((1f, 1f), (button.localScale.x, button.localScale.y));
        Do("wait 1");
        Assert.InRange(button.localScale.x, 0.5f, 0.9f);
    }

    [Fact]
    public void PictureFollowsTheDragAndStopsWithIt()
    {
        Open("StartScene");
        Do("wait 0.1", "drag 40 -30");
        // Comparing the ToString texts compares the vectors as printed, not their exact floats.
        Assert.Equal(new Vector3(-260, -230, 0).ToString(), Obj("Picture").position.ToString());
        // The drag has already ended, so a later mouse move must leave the picture where the drag
        // put it.
        Host.MoveMouse(new Vector3(500, 500, 0));
        Do("wait 0.1");
        Assert.Equal(new Vector3(-260, -230, 0).ToString(), Obj("Picture").position.ToString());
    }

    [Fact]
    public void DebugOverlayRemovesItself()
    {
        Open("StartScene");
        // Open builds the scene before any frame runs, so the object still exists here and is gone
        // after the first frames.
        Assert.NotNull(Obj("LogManager"));
        Do("wait 0.1");
        Assert.Null(Obj("LogManager"));
    }

    [Fact]
    public void PlayerRunsSuperJumpsAndJumpsOnAClickButNotOnAButton()
    {
        Open("2");
        var player = Find<PlayerController>();
        Do("wait 0.3");
        Assert.True(player.transform.position.x > -18 && player.runEffect.gameObject.activeInHierarchy);
        Assert.Equal("Running", player.GetComponent<Animator>().lastTrigger);
        // Both presses are button presses, and the player's vertical velocity must still be
        // falling afterwards, showing that neither press made it jump.
        Do("press Pause", "press Resume");
        Assert.True(player.verticalVelocity < 0);
        Do("wait 1.2");
        Assert.True(player.transform.position.y > 5);
        Do("wait 0.7", "click", "wait 0.1");
        Assert.True(player.transform.position.y > 1.3f);
        Assert.Equal("Jumping", player.GetComponent<Animator>().lastTrigger);
    }

    [Fact]
    public void PlayerTurnsRoundAtAWallInTheAirAndWallJumpsOnAClick()
    {
        Open("2");
        var player = Obj("Player");
        Do("wait 5.85", "click", "wait 0.35");
        // After turning at the wall, the player faces -90 degrees and is held at x = 29.5.
        Assert.Equal((-90f, 29.5f), (player.eulerAngles.y, player.position.x));
        float height = player.position.y;
        Do("click", "wait 0.2");
        // The wall jump carries the player back from the wall and upward.
        Assert.True(player.position.x < 28.5f && player.position.y > height);
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsOffset()
    {
        Open("2");
        Do("wait 1");
        var camera = Find<CamerController>();
        Assert.Equal((Obj("Player").position + camera.offSet).ToString(), camera.transform.position.ToString());
    }

    [Fact]
    public void RunnersSuperJumpSeeTheWallJumpAndTurnRound()
    {
        Open("2");
        var red = Obj("Red");
        Do("wait 1");
        Assert.True(red.position.y > 4);
        Do("wait 3.5");
        Assert.True(red.position.x < 21 && red.position.y > 1);
        Do("wait 1.5");
        Assert.Equal(-90f, red.eulerAngles.y);
        Assert.True(red.position.x < 28);
    }

    [Fact]
    public void RankingListsTheRunnersInRaceOrder()
    {
        Open("2");
        Do("wait 0.1");
        // With x values 10, -15, 5 and -5, ordering by descending x gives Player, Green, Blue,
        // Red. In Runners order that gives the ranks 1, 4, 2, 3.
        foreach (var (name, x) in new[] { ("Player", 10f), ("Red", -15f), ("Green", 5f), ("Blue", -5f) })
            Obj(name).position = new Vector3(x, 1, Obj(name).position.z);
        Do("wait 0.05");
        Assert.Equal(new[] { "Player", "Green", "Blue", "Red" }, Array.ConvertAll(Find<InGame>().namesTxt, t => t.text));
        Assert.Equal(new[] { 1, 4, 2, 3 }, Array.ConvertAll(Runners, Rank));

        // Reopening the scene discards the positions set above, so this second check sees an
        // unaltered eight-second race with no clicks.
        Open("2");
        Do("wait 8");
        Assert.Equal(new[] { "Red", "Green", "Player", "Blue" }, Array.ConvertAll(Find<InGame>().namesTxt, t => t.text));
        Assert.Equal(new[] { 3, 1, 2, 4 }, Array.ConvertAll(Runners, Rank));
    }

    [Fact]
    public void ThreeLapsFinishTheRunnersTheFirstWinsAndThePlayerSetsGameOver()
    {
        Open("2");
        var gameManager = Find<GameManager>();
        var canvas = Find<CanvasScript>();
        RaceWithClicks(2.5f);
        Assert.Equal((1, 1), (Find<PlayerController>().lapsCount, Obj("Red").GetComponent<AIController>().lapsCount));
        RaceWithClicks(13.5f);
        var red = Obj("Red");
        // At 16 seconds in, Red has finished first. The level panel shows, yet gameOver stays
        // false until the player finishes.
        Assert.Equal(("Red", 3, "HipHopDance"), (gameManager.firstWinner, red.GetComponent<AIController>().lapsCount, red.GetComponent<Animator>().lastTrigger));
        Assert.Equal(180f, red.eulerAngles.y);
        Assert.Equal((false, true), (canvas.inGame.activeInHierarchy, canvas.levelCompFail.activeInHierarchy));
        Assert.False(gameManager.gameOver);
        RaceWithClicks(8);
        Assert.Equal(("Player", "Green", "Blue"), (gameManager.secondWinner, gameManager.thirdWinner, gameManager.fourthWinner));
        Assert.True(gameManager.gameOver);
        Assert.Equal("Defeated", Obj("Player").GetComponent<Animator>().lastTrigger);
        Assert.False(Find<PlayerController>().enabled);
    }

    [Fact]
    public void LevelCompleteShowsTheLevelAndWinnersAndNextCountsUpAndWrapsAfterSeven()
    {
        Open("7");
        Do("wait 16");
        var finish = Find<LevelFinish>();
        Assert.Equal(("1", "2", "Red"), (finish.currentLvl.text, finish.nextLvl.text, finish.nameTxt1.text));
        Do("press Next");
        // After Next, the open scene is "2" and the saved level is 1; the second round below shows
        // 2 and 3 and saves 2.
        Assert.Equal(("2", 1), (Active, PlayerPrefs.GetInt("CurrentLevel")));
        Do("wait 16");
        Assert.Equal(("2", "3"), (Find<LevelFinish>().currentLvl.text, Find<LevelFinish>().nextLvl.text));
        Do("press Next");
        Assert.Equal(("3", 2), (Active, PlayerPrefs.GetInt("CurrentLevel")));
        // The button name is lowercase, unlike Next.
        Do("press exit");
        Assert.Equal("StartScene", Active);
    }

    [Fact]
    public void PauseFreezesTimeWithAnAdResumeRunsAgainMenuOpensTheMenu()
    {
        Open("2");
        Do("wait 0.5");
        int ads = Ads;
        Do("press Pause");
        var player = Obj("Player");
        float x = player.position.x;
        Do("wait 0.5");
        // While paused, Host.Step multiplies each wait by a timeScale of 0, so the player's x
        // stays the same through the 0.5 seconds.
        Assert.Equal((0f, true, ads + 1, x), (Time.timeScale, Obj("PausePanel") != null, Ads, player.position.x));
        Do("press Resume", "wait 0.5");
        Assert.Equal((1f, null), (Time.timeScale, Obj("PausePanel")));
        Assert.True(player.position.x > x);
        Do("press Pause", "press Menu");
        // Menu restores timeScale to 1 as it leaves, so the menu scene does not open frozen.
        Assert.Equal((1f, "StartScene"), (Time.timeScale, Active));
    }

    [Fact]
    public void ZipLineStopsThePlayerAndGlidesItToTheEnd()
    {
        Open("2");
        // The click at 3.45 seconds leads onto the zip line; three seconds later the player's
        // controller is off and the player sits at the line's end.
        Do("wait 3.45", "click", "wait 3");
        Assert.False(Find<PlayerController>().enabled);
        Assert.True(Vector3.Distance(Obj("Player").position, Obj("ZipLineEnd").position) <= 0.2f);
    }

    [Fact]
    public void EndSceneMenuOpensTheMenu()
    {
        Open("EndScene");
        Do("press MenuClick");
        Assert.Equal("StartScene", Active);
    }
}
