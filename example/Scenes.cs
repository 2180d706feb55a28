// The scenes, built in code as Unity's scene files would hold them (the scene files are not here; art is blank).
// Only what the scripts look up or are handed. Build order: 0 the splash, 1 StartScene, 2 to 7 the levels.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// A scene's index here is its build index, and the level scenes are named by that index as
    /// text.
    /// </summary>
    public static readonly string[] BuildOrder = { "Splash", "StartScene", "2", "3", "4", "5", "6", "7" };

    /// <summary>Hands the scenes to the host.</summary>
    public static void Use()
    {
        Host.BuildOrder = BuildOrder;
        // Host.Load calls Builder with a scene name once the old scene's objects are gone.
        Host.Builder = Build;
    }

    /// <summary>
    /// EndScene is not in the build order but is still built when loaded by name; any other name,
    /// such as "8" or "Menu", is printed and builds nothing, which leaves the scene empty.
    /// </summary>
    static void Build(string name)
    {
        System.Console.WriteLine("scene " + name);
        if (name == "Splash")
        {
            // default is the zero vector, so objects made this way sit at the origin.
            var splash = Make("Splash", default);
            splash.AddComponent<Jump>();
            splash.AddComponent<StartPlayAd>();
        }
        else if (name == "StartScene") Menu();
        else if (name == "EndScene") Make("EndScene", default).AddComponent<EndSceneView>();
        else if (int.TryParse(name, out int level) && level >= 2 && level <= 7) Level();
    }

    static void Menu()
    {
        Make("EventSystem", default).AddComponent<EventSystem>();
        var canvas = Make("Canvas", default);
        var menu = canvas.AddComponent<MenuScript>();
        // Children of the canvas take their positions as offsets from it (see Make); with the
        // canvas at the origin, these are also their world positions.
        menu.fillImg1 = Make("FillImage1", V(-100, 0, 0), canvas).AddComponent<Image>();
        menu.fillImg2 = Make("FillImage2", V(100, 0, 0), canvas).AddComponent<Image>();
        menu.filledImg1 = Art("filled1");
        menu.filledImg2 = Art("filled2");
        menu.currentLevel = Make("CurrentLevel", V(-100, 50, 0), canvas).AddComponent<Text>();
        menu.nextLevel = Make("NextLevel", V(100, 50, 0), canvas).AddComponent<Text>();
        var sound = Make("SoundButton", V(300, 200, 0), canvas);
        sound.AddComponent<Image>();
        // The two sprites are handed over in this order, soundOn first.
        sound.AddComponent<AudioSwitch>().Switch = new[] { Art("soundOn"), Art("soundOff") };
        Make("PlayButton", V(0, -100, 0), canvas).AddComponent<WithButtonAnimation>();
        Make("ExitButton", V(0, -200, 0), canvas);
        Make("Picture", V(-300, -200, 0), canvas).AddComponent<MouseDrag>();
        Make("LogManager", default).AddComponent<LogManager>();
    }

    // One track for every level: a straight corridor along x, a "Jump" wall at each end, the finish line across
    // its middle, one lane a runner. The runners start behind the finish line: each crossing is a lap, and the
    // third comes after one turn at each wall. A checkpoint lies along each wall; the "Rank" points mark the turns.
    static void Level()
    {
        Make("EventSystem", default).AddComponent<EventSystem>();
        // The ground's top face is at y 0 (centre -0.5, height 1), and it spans x -32 to 32 and z
        // -2.5 to 11.5, which covers the lanes at z 0, 3, 6 and 9.
        Box("Ground", V(0, -0.5f, 4.5f), V(64, 1, 14), "Untagged", false);
        // Each wall's inner face is at x 30 or -30, and each checkpoint trigger fills the metre
        // just inside it, from 29 to 30 or from -30 to -29.
        Box("WallEast", V(30.5f, 10, 4.5f), V(1, 20, 14), "Jump", false);
        Box("WallWest", V(-30.5f, 10, 4.5f), V(1, 20, 14), "Jump", false);
        // A solid pad only 0.05 high at x -13, whose z range of -1.5 to 10.5 crosses all four
        // lanes.
        Box("SuperForcePad", V(-13, 0.025f, 4.5f), V(1, 0.05f, 12), "SuperForce", false);
        Box("FinishLine", V(0, 1, 4.5f), V(0.5f, 20, 14), "Untagged", true).AddComponent<Finish>();
        Box("CheckPointEast", V(29.5f, 1, 4.5f), V(1, 20, 14), "Untagged", true).AddComponent<CheckPoints>();
        Box("CheckPointWest", V(-29.5f, 1, 4.5f), V(1, 20, 14), "Untagged", true).AddComponent<CheckPoints>();
        // The zip line is a trigger from y 2.3 to 3.5 over lane 0 alone (z -0.5 to 0.5), so a
        // runner standing on the ground, whose box reaches only y 2, does not touch it; its end
        // lies 10 further along x.
        var zipLine = Box("ZipLine", V(8, 2.9f, 0), V(2, 1.2f, 1), "Untagged", true).AddComponent<ZipLine>();
        zipLine.endPositionTransfrom = Make("ZipLineEnd", V(18, 3, 0)).transform;
        zipLine.speed = 2;
        Make("RankingSystem", V(-20, 1, 4.5f)).AddComponent<RankingSystem>();
        // The points are made in this order, so a lookup by the tag gives them at x -20, 30, -30
        // and 0, in that order.
        foreach (var x in new[] { -20f, 30, -30, 0 })
            Make("RankPoint", V(x, 1, 4.5f)).tag = "Rank";

        var player = Runner("Player", "Player", 0);
        var controller = player.AddComponent<PlayerController>();
        controller.runEffect = RunEffect(player);
        controller.superJumpForce = 16;
        var gameManager = Make("GameManager", default).AddComponent<GameManager>();
        // The player comes first, then the three AI runners in lanes 3, 6 and 9 with speeds 9, 7
        // and 6.
        gameManager.players = new[] { player, AI("Red", 3, 9), AI("Green", 6, 7), AI("Blue", 9, 6) };

        var canvas = Make("Canvas", default);
        var canvasScript = canvas.AddComponent<CanvasScript>();
        canvasScript.inGame = Make("InGamePanel", default, canvas);
        var inGame = canvasScript.inGame.AddComponent<InGame>();
        inGame.namesTxt = new Text[4];
        // Rank1 to Rank4 stack downwards 30 apart, at y 200, 170, 140 and 110.
        for (int i = 0; i < 4; i++)
            inGame.namesTxt[i] = Make("Rank" + (i + 1), V(-300, 200 - 30 * i, 0), canvasScript.inGame).AddComponent<Text>();
        inGame.PauseBtn = Make("PauseButton", V(300, 200, 0), canvasScript.inGame);
        inGame.PausePanel = Make("PausePanel", default, canvasScript.inGame);
        inGame.PausePanel.AddComponent<PausePanelView>();
        // The pause panel is inactive from the start, so its behaviour gets neither Awake nor
        // Start until it is activated.
        inGame.PausePanel.SetActive(false);

        canvasScript.levelCompFail = Make("LevelCompletePanel", default, canvas);
        var finish = canvasScript.levelCompFail.AddComponent<LevelFinish>();
        var panel = canvasScript.levelCompFail;
        finish.nameTxt1 = Make("Winner1", V(0, 60, 0), panel).AddComponent<Text>();
        finish.nameTxt2 = Make("Winner2", V(0, 30, 0), panel).AddComponent<Text>();
        finish.nameTxt3 = Make("Winner3", V(0, 0, 0), panel).AddComponent<Text>();
        finish.nameTxt4 = Make("Winner4", V(0, -30, 0), panel).AddComponent<Text>();
        finish.currentLvl = Make("CurrentLevel", V(-100, 150, 0), panel).AddComponent<Text>();
        finish.nextLvl = Make("NextLevel", V(100, 150, 0), panel).AddComponent<Text>();
        finish.currentLvlImg = Make("CurrentLevelImage", V(-100, 150, 0), panel).AddComponent<Image>();
        finish.nextLvlImg = Make("NextLevelImage", V(100, 150, 0), panel).AddComponent<Image>();
        finish.fillImg = Make("FillImage", V(0, 150, 0), panel).AddComponent<Image>();
        finish.currentLvlFilledImg = Art("currentFilled");
        finish.nextLvlFilledImg = Art("nextFilled");
        finish.filledImg = Art("filled");

        // The camera starts at the offset from the player's start: (-20, 1, 0) plus (0, 5, -10) is
        // (-20, 6, -10).
        var camera = Make("Camera", V(-20, 6, -10)).AddComponent<CamerController>();
        camera.player = player.transform;
        camera.offSet = V(0, 5, -10);
    }

    static GameObject Runner(string name, string tag, float lane)
    {
        // Every runner starts at x -20 in its lane and at y 1, so its box, 2 high, rests on the
        // ground's top at y 0.
        var runner = Make(name, V(-20, 1, lane));
        runner.tag = tag;
        // A yaw of 90 degrees makes transform.forward (sin 90°, 0, cos 90°) = (1, 0, 0), so every
        // runner faces +x.
        runner.transform.eulerAngles = V(0, 90, 0);
        runner.AddComponent<CharacterController>().size = V(1, 2, 1);
        runner.AddComponent<Animator>();
        runner.AddComponent<CharacterAnimations>();
        return runner;
    }

    static GameObject AI(string name, float lane, float speed)
    {
        var runner = Runner(name, "AIEnemy", lane);
        var ai = runner.AddComponent<AIController>();
        ai.speed = speed;
        ai.runEffect = RunEffect(runner);
        return runner;
    }

    /// <summary>
    /// The effect is made as a child, so (0, -1, 0) is an offset that puts it at the runner's feet,
    /// one below its centre.
    /// </summary>
    static ParticleSystem RunEffect(GameObject runner) => Make("RunEffect", V(0, -1, 0), runner).AddComponent<ParticleSystem>();

    static GameObject Box(string name, Vector3 position, Vector3 size, string tag, bool trigger)
    {
        var box = Make(name, position);
        box.tag = tag;
        // A plain box collider; only runners get a CharacterController.
        var collider = box.AddComponent<Collider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// The position is set before the parent, and the transform keeps it as a local offset once the
    /// parent is set: RunEffect made at (0, -1, 0) under a runner at (-20, 1, 0) ends up at (-20,
    /// 0, 0).
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = position;
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    /// <summary>
    /// A placeholder that has only a name, and Show prints that name for an Image's sprite.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
}
