/*
 * Builds the game's scenes in code for tests, as the scene files would. Kept holds the controllers
 * every scene carries, and HomeScene and LevelScene add what a test needs to drive and inspect the
 * home menu or a level. Home and Level call Fill first, then set inspector fields, tags, links
 * between controllers and button listeners. Each builder takes a server prefix and appends an
 * action name to it. The smaller helpers place pickups, monsters and waypoints on the hero's line.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The kept controllers every scene carries, as the scene files hold them.</summary>
public class Kept
{
    public LevelDataController levels;
    public PointsDataController points;
    public GameFlowController flow;
    public ChallengeDataController challenge;
    public SoundController sound;
    public AdmobController ads;
    public FacebookController facebook;
}

public class HomeScene : Kept
{
    public MainMenuSceneManager menu;
}

/// <summary>
/// Handles a level test keeps to drive play and read results; challengeText and challengeImage are
/// set only when the level is built as a challenge level.
/// </summary>
public class LevelScene : Kept
{
    public GameController game;
    public SceneController scene;
    public HighScoreController scores;
    public GameObject hero;
    public Camera cam;
    public Text challengeText;
    public Image challengeImage;
}

/// <summary>Scene builders: objects, tags, inspector values and button listeners as the scenes have them.</summary>
public static class Scenes
{
    /// <summary>An address where nothing listens, for scenes whose server is not under test.</summary>
    public const string NoServer = "http://127.0.0.1:1/get.php?action=";

    /// <summary>
    /// Asks the OS for a free port by binding a loopback listener to port 0. It reads back the port
    /// it was given and releases it, so the caller can start a server there.
    /// </summary>
    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    public static GameObject Make(string name, Transform parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// The object is created inactive and stays hidden until the code under test calls
    /// SetActive(true); tests read activeSelf or activeInHierarchy to see whether it was shown.
    /// </summary>
    static GameObject Hidden(string name, Transform parent) { var go = Make(name, parent); go.SetActive(false); return go; }

    static Text Text(string name, Transform parent = null) => Make(name, parent, typeof(Text)).GetComponent<Text>();

    /// <summary>
    /// One object holding one component of type T, added after the object exists; the component is
    /// returned, not the object.
    /// </summary>
    static T Single<T>(string name) where T : Component => Make(name).AddComponent<T>();

    /// <summary>
    /// The Image is created with the object, before FadingController is added on top of it.
    /// </summary>
    public static FadingController Fader() => Make("Fade", null, typeof(Image)).AddComponent<FadingController>();

    /// <summary>
    /// Presses the button by calling its pointer-click handler directly with null event data rather
    /// than by simulating input.
    /// </summary>
    public static void Click(GameObject button) => button.GetComponent<Button>().OnPointerClick(null);

    /// <summary>
    /// Creates the kept controllers in a fixed order and stores all but the booster data in k; a
    /// null adCounts becomes {3, 6}.
    /// </summary>
    public static void Fill(Kept k, int[] adCounts = null)
    {
        k.levels = Single<LevelDataController>("Level Data");
        k.points = Single<PointsDataController>("Points Data");
        // Created for the scene but not stored in k, so tests have no direct handle on it.
        Single<BoosterDataController>("Booster Data");
        k.flow = Single<GameFlowController>("Game Flow");
        k.challenge = Single<ChallengeDataController>("Challenge Data");
        k.ads = Single<AdmobController>("Admob");
        k.ads.maxCounts = adCounts ?? new[] { 3, 6 };
        // Music and effects use separate AudioSources: SFX is a child of Sound, and
        // SoundController goes on the music object with a reference to the SFX controller.
        var music = Make("Sound", null, typeof(AudioSource)).GetComponent<AudioSource>();
        var sfx = Make("SFX", music.transform, typeof(AudioSource)).AddComponent<SFXController>();
        k.sound = music.gameObject.AddComponent<SoundController>();
        k.sound.sfxController = sfx;
        music.clip = new AudioClip("Theme");                   // plays on awake
        k.facebook = Single<FacebookController>("Facebook");
        // The logged-in icon starts hidden; the login tests treat it becoming active as the sign
        // that login finished.
        k.facebook.loggedInImage = Hidden("Logged In", null);
    }

    /// <summary>
    /// Home menu on top of the kept controllers; loginUrl is the server prefix with "login"
    /// appended.
    /// </summary>
    public static HomeScene Home(string server = NoServer)
    {
        var h = new HomeScene();
        Fill(h);
        h.menu = Single<MainMenuSceneManager>("Menu");
        h.menu.fadingController = Fader();
        h.menu.tutorialPanel = Hidden("Tutorial Panel", null);
        h.menu.totalPointsText = Text("Total Points");
        h.menu.boosterTexts = new[] { Text("Point Boosts"), Text("Power Boosts"), Text("Life Boosts") };
        h.menu.musicToggle = Make("Music", null, typeof(Toggle)).GetComponent<Toggle>();
        h.menu.sfxToggle = Make("Sfx", null, typeof(Toggle)).GetComponent<Toggle>();
        // Only level 1 is listed as a challenge level.
        h.menu.challengeLevels = new[] { 1 };
        h.menu.loginUrl = server + "login";
        // Links the Facebook controller back to this scene's menu manager.
        h.facebook.homeScreenManager = h.menu;
        return h;
    }

    /// <summary>A level: camera, panels, controllers and a hero at the origin facing right, moved by arrows.</summary>
    public static LevelScene Level(int number, int[] goals = null, bool challenge = false, string server = NoServer, int[] adCounts = null)
    {
        // A null goals array becomes {100, 200, 300}, the server prefix gets getScores and
        // setScore appended, and adCounts pass straight through to Fill.
        var l = new LevelScene();
        Fill(l, adCounts);
        l.cam = Make("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
        l.cam.tag = "MainCamera";
        // The camera sits 10 units back on z, looking toward z = 0, where the hero and pickups are
        // placed.
        l.cam.transform.position = new Vector3(0, 0, -10);

        var bg = Make("Panel BG");
        bg.tag = "Panel BG";
        // The level panel is a hidden child of the tagged panel background; the panel's texts and
        // buttons below are its children.
        var panel = Hidden("Level Panel", bg.transform);
        // Local helpers: every panel button and text starts inactive, so the scene controller
        // decides which ones to show.
        GameObject Button(string name) { var b = Make(name, panel.transform, typeof(Button)); b.SetActive(false); return b; }
        Text PanelText(string name) { var t = Text(name, panel.transform); t.gameObject.SetActive(false); return t; }

        l.scene = Single<SceneController>("Scene Controller");
        l.scene.tag = "Scene Controller";
        var s = l.scene;
        s.challengeLevel = challenge;
        s.levelPanel = panel;
        s.challengePanel = Hidden("Challenge Panel", bg.transform);
        s.gameOverText = Hidden("Game Over", panel.transform);
        s.levelCompleteText = Hidden("Level Complete", panel.transform);
        s.pausedText = Hidden("Paused", panel.transform);
        s.bigTrophiesEmpty = Hidden("Empty Trophies", panel.transform);
        // Three trophies, as many as there are default goals and goal texts.
        s.bigTrophies = new[] { Hidden("Trophy 1", panel.transform), Hidden("Trophy 2", panel.transform), Hidden("Trophy 3", panel.transform) };
        s.levelsButton = Button("Levels");
        s.restartButton = Button("Restart");
        s.resumeButton = Button("Resume");
        s.nextButton = Button("Next");
        s.goalText = PanelText("Goal");
        s.levelNumberText = PanelText("Level Number");
        s.panelScoreText = PanelText("Panel Score");
        s.fadingController = Fader();
        // Resume runs ResumeGame and then ResetLevelPanel, in that order; Restart and Next call
        // their methods directly.
        s.resumeButton.GetComponent<Button>().onClick.AddListener(() => { s.ResumeGame(); s.ResetLevelPanel(); });
        s.restartButton.GetComponent<Button>().onClick.AddListener(s.RestartLevel);
        s.nextButton.GetComponent<Button>().onClick.AddListener(s.NextLevel);

        l.scores = Single<HighScoreController>("High Scores");
        l.scores.tag = "HighScoreController";
        // With prefix p, the high-score controller gets p + "getScores" and p + "setScore".
        l.scores.getScoresUrl = server + "getScores";
        l.scores.setScoreUrl = server + "setScore";

        var g = l.game = Single<GameController>("Game Controller");
        g.tag = "GameController";
        g.levelNumber = number;
        // The next level is always number + 1; for level 3 it is 4.
        g.nextLevelNumber = number + 1;
        g.goals = goals ?? new[] { 100, 200, 300 };
        g.scoreText = Text("Score");
        g.goalText = new[] { Text("Goal 1"), Text("Goal 2"), Text("Goal 3") };
        g.trophyStar = new[] { Hidden("Star 1", null), Hidden("Star 2", null), Hidden("Star 3", null) };
        g.heroControlButtons = Hidden("Hero Buttons", null);
        g.sceneController = s;
        // The game and scene controllers reference each other, and both links are set before any
        // frame runs.
        s.gameController = g;

        if (challenge)
        {
            // Challenge parts exist only for challenge levels. The text and image are also stored
            // on l, so tests can read what the challenge controller shows.
            var c = g.challengeController = Single<ChallengeController>("Challenge");
            c.challengeText = l.challengeText = Text("Challenge Text");
            c.challengeImage = l.challengeImage = Make("Challenge Image", null, typeof(Image)).GetComponent<Image>();
            c.currentPlayerText = Text("Current Player");
        }

        // The hero is left at the origin. Its Rigidbody, Animator and BoxCollider come with the
        // object, before the movement script and HeroController are added.
        l.hero = Make("Hero", null, typeof(Rigidbody), typeof(Animator), typeof(BoxCollider));
        l.hero.tag = "Hero";
        // The speed is set right after the script is added, before the first frame, so the script
        // starts at 5.
        l.hero.AddComponent<Hero_MoveController_Rotate>().moveSpeed = 5;
        l.hero.AddComponent<HeroController>();
        return l;
    }

    /// <summary>Steps past the level's preview panel with its resume button, as the player does.</summary>
    public static void Resume(LevelScene l)
    {
        // One frame lets the level start; only then is the resume click made.
        Engine.Step();
        Click(l.scene.resumeButton);
    }

    /// <summary>A trigger on the hero's line (y = 0) carrying the given script, or only a tag.</summary>
    public static GameObject Pickup<T>(float x, string tag = "Untagged", float size = 0.5f) where T : Component
    {
        // The object is named after T, and its collider is a trigger cube of the given edge
        // length, centred on y = 0 at the given x.
        var go = Make(typeof(T).Name, null, typeof(BoxCollider));
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        var box = go.GetComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = Vector3.one * size;
        // PointController pickups also get an Animator, added before the script itself.
        if (typeof(T) == typeof(PointController)) go.AddComponent<Animator>();
        // With T = BoxCollider the collider already exists, so nothing more is added and only the
        // tag marks the object, as for the Portal in the high-score test.
        if (typeof(T) != typeof(BoxCollider)) go.AddComponent(typeof(T));
        return go;
    }

    /// <summary>A monster with its death particles beside it; with waypoints it patrols them.</summary>
    public static MonsterController Monster(Vector3 at, float speed = 0, params Vector3[] path)
    {
        // The monster, its death particles and any waypoints share one parent, which the
        // controller receives as monsterParent.
        var parent = Make("Monster Parent");
        var m = Make("Monster", parent.transform, typeof(Animator), typeof(BoxCollider));
        m.tag = "Monster";
        m.transform.position = at;
        m.GetComponent<BoxCollider>().isTrigger = true;
        var mc = m.AddComponent<MonsterController>();
        mc.monsterParent = parent;
        mc.pixelParticleSys = Make("Pixels", parent.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        // Without waypoints no path follower is added, so the speed is ignored.
        if (path.Length == 0) return mc;
        var wps = Make("Waypoints", parent.transform);
        // Each point becomes a trigger tagged Waypoint under one Waypoints container, in the order
        // given.
        foreach (var p in path)
        {
            var w = Make("Waypoint", wps.transform, typeof(BoxCollider));
            w.tag = "Waypoint";
            w.transform.position = p;
            w.GetComponent<BoxCollider>().isTrigger = true;
        }
        // The follower gets the container rather than the list of points, moves at the given
        // speed, and WayPointColliderController is added after it.
        var follower = m.AddComponent<MonsterPathFollower>();
        follower.waypoint = wps;
        follower.moveSpeed = speed;
        m.AddComponent<WayPointColliderController>();
        return mc;
    }
}
