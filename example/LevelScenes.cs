// The host's part: what Unity's scene files would hold for the playing scenes ("Tutorial" = 0,
// "Level N", "Challenge Level N"): the HUD and panels, the hero, points, monsters, power-ups, water,
// portal and scenery, with their tags, inspector values and button listeners.
//
// One layout for all: the hero at the origin, points in a row to its right (x = 2..7), the portal
// at x = 9; a monster patrols the row y = 3 (x = 2..8); the time power-up is at (0, 1.5), the speed
// power-up at (-2, 0), water below (y = -3.5). Level 2 adds fists to the hero and a monster on the
// points row (x = 3.5..6.5).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
    static void Level(int n, bool challenge)
    {
        // tutorial is true only for n == 0; Register pairs n = 0 with challenge = false, so the
        // tutorial tiles and the challenge UI never appear in the same scene.
        bool tutorial = n == 0;
        var c = Make("Canvas", null).transform;
        Make("Game Flow", null, typeof(GameFlowController));   // stands in after NextLevel/GoToLevels destroy the kept one

        // Each controller gets a tag and direct field links. Tags are compared as exact strings,
        // so the spellings here (including the space in "Scene Controller") are kept as they are.
        var gc = Tagged(Make("Game Controller", null, typeof(GameController)), "GameController").C<GameController>();
        gc.levelNumber = n;
        gc.nextLevelNumber = n % 2 + 1;                        // tutorial -> 1 -> 2 -> 1
        // Three goals, matching the three goal texts and the three trophy images created below.
        gc.goals = new[] { 30, 60, 90 };
        gc.startingDirection = direction.Right;
        var hs = Tagged(Make("High Scores", null, typeof(HighScoreController)), "HighScoreController").C<HighScoreController>();
        // With Server unset, Url hands back the script's own default. Otherwise these become
        // Server + "/get.php?action=getScores" and "...=setScore".
        hs.getScoresUrl = Url("getScores", hs.getScoresUrl);
        hs.setScoreUrl = Url("setScore", hs.setScoreUrl);
        var sc = Tagged(Make("Scene Controller", null, typeof(SceneController)), "Scene Controller").C<SceneController>();
        // The game and scene controllers each hold the other. Both links are set here, before any
        // of their fields are used by the HUD or panel wiring.
        sc.gameController = gc; gc.sceneController = sc;
        sc.challengeLevel = challenge; sc.tutorialLevel = tutorial;
        // Fade puts a "Fade" image with a FadingController under this scene's canvas.
        sc.fadingController = Fade(c);

        // HUD
        gc.scoreText = Txt("Score", c, "0");
        // Texts "Goal 1" to "Goal 3", empty until something writes the goal values into them.
        gc.goalText = Enumerable.Range(1, 3).Select(i => Txt("Goal " + i, c)).ToArray();
        // Set makes "Trophy 1" to "Trophy 3" as images, all inactive at the start.
        gc.trophyStar = Set("Trophy", c, 3, false);
        var meter = Make("Goal Meter", c, typeof(Slider), typeof(GoalMeterController));
        meter.C<GoalMeterController>().gameController = gc;
        var pause = Btn("Pause", c, sc.PauseGame);
        sc.bgElements = new[] { gc.scoreText.gameObject, meter, pause.gameObject };

        // the hero, its button controls and the camera
        var hero = Tagged(At("Hero", null, V(0, 0), typeof(Rigidbody), typeof(BoxCollider), typeof(Animator),
            typeof(Hero_MoveController_Rotate), typeof(HeroController)), "Hero");
        var mover = hero.C<Hero_MoveController_Rotate>();
        mover.moveSpeed = 5; mover.startingHeroDirection = direction.Right;
        // Only level 2 gives the hero a fist holder with four child fists. As children of the hero
        // they follow its transform.
        if (n == 2)
        {
            var fists = Make("Fist Holder", hero.transform, typeof(PowerUp_Invincible_Controller));
            for (int i = 1; i <= 4; i++) Make("Fist " + i, fists.transform);
        }
        // The control buttons are built under a parent that is already inactive, so they stay
        // hidden until that parent is switched on.
        var controls = gc.heroControlButtons = Off(Make("Hero Controls", c));
        Btn("Turn Left", controls.transform, mover.RotateLeft);
        Btn("Turn Right", controls.transform, mover.RotateRight);
        Btn("Go", controls.transform, () => mover.Go(0));

        // The camera sits at z = -10, in front of the play layer at z = 0.
        var cam = Tagged(At("Main Camera", null, V(0, 0, -10), typeof(Camera), typeof(BoxCollider), typeof(Rigidbody),
            typeof(StartCamPreview), typeof(CamMoveController), typeof(FullLevelPreviewController)), "MainCamera");
        var path = Make("Camera Path", null);
        // The preview path runs from above the portal (x 9) back to above the hero's start (x 0),
        // both at y 6. Each point is a 1-unit trigger tagged "Waypoint Camera".
        Trigger("Cam Point 1", path.transform, V(9, 6, -10), 1, "Waypoint Camera");
        Trigger("Cam Point 2", path.transform, V(0, 6, -10), 1, "Waypoint Camera");
        var preview = cam.C<StartCamPreview>();
        preview.moveSpeed = 8; preview.hero = hero; preview.waypoint = path;
        var full = cam.C<FullLevelPreviewController>();
        // (4.5, 1.5) is midway between the hero (x 0) and the portal (x 9), and between the points
        // row (y 0) and the monster row (y 3).
        full.levelCenter = At("Level Center", null, V(4.5f, 1.5f, -10)); full.camSize = 8;
        Btn("Full View", c, full.LevelPreview);

        // boosters: spend one, show the icon, switch the booster on
        var pb = Booster<Booster_PointController>(c, "Point Booster", b => { b.UpdatePointBoostCount(); b.ActivateIcon(); gc.TogglePointBooster(true); });
        // The count text is a child of the button. The icon is a separate canvas object that
        // starts inactive.
        pb.boostCountText = Txt("Count", pb.transform); pb.pointBoostIcon = Icon(c, "Point Icon");
        var ub = Booster<Booster_PowerUpController>(c, "Power Up Booster", b => { b.UpdatePowerUpBoostCount(); b.ActivateIcon(); gc.TogglePowerUpBooster(true); });
        ub.boostCountText = Txt("Count", ub.transform); ub.powerUpBoostIcon = Icon(c, "Power Up Icon");
        var lb = Booster<Booster_ExtraLifeController>(c, "Extra Life Booster", b => { b.UpdatePointBoostCount(); b.ActivateIcon(); gc.ToggleExtraLifeBooster(true); });
        lb.boostCountText = Txt("Count", lb.transform); lb.extraLifeBoostIcon = Icon(c, "Extra Life Icon");

        // the level panel (preview, pause, game over, level complete)
        var bg = sc.panelBG = Tagged(Img("Panel BG", c).gameObject, "Panel BG");
        var panel = Off(Make("Level Panel", c, typeof(PanelController)));
        var pc = panel.C<PanelController>(); var p = panel.transform;
        pc.levelPanel = sc.levelPanel = panel; pc.panelBG = bg;
        // Every panel element is stored in both pc and sc, so both refer to the same object. Hide
        // switches off the element's GameObject, not only its component.
        pc.levelNumberText = sc.levelNumberText = Hide(Txt("Level Number", p));
        pc.goalText = sc.goalText = Hide(Txt("Goal", p));
        pc.panelScoreText = sc.panelScoreText = Hide(Txt("Panel Score", p));
        pc.pausedText = sc.pausedText = Hide(Txt("Paused", p, "Paused")).gameObject;
        pc.gameOverText = sc.gameOverText = Hide(Txt("Game Over", p, "Game Over")).gameObject;
        pc.levelCompleteText = sc.levelCompleteText = Hide(Txt("Level Complete", p, "Level Complete!")).gameObject;
        pc.bigTrophiesEmpty = sc.bigTrophiesEmpty = Off(Img("Empty Trophies", p).gameObject);
        pc.bigTrophies = sc.bigTrophies = Set("Big Trophy", p, 3, false);
        pc.levelsButton = sc.levelsButton = Hide(Btn("Levels", p, sc.GoToLevels)).gameObject;
        pc.restartButton = sc.restartButton = Hide(Btn("Restart", p, sc.RestartLevel)).gameObject;
        // Resume first resumes the game, then resets the panel.
        pc.resumeButton = sc.resumeButton = Hide(Btn("Resume", p, () => { sc.ResumeGame(); pc.ResetLevelPanel(); })).gameObject;
        pc.nextButton = sc.nextButton = Hide(Btn("Next", p, sc.NextLevel)).gameObject;
        pc.bgElements = sc.bgElements;

        // The challenge controller receives the same panel background as the scene and panel
        // controllers.
        if (challenge) ChallengeUI(c, gc, sc, bg);
        if (tutorial)
        {
            var text = Txt("Tutorial Text", c, "Swipe right to start");
            // The hand's Image component is disabled while its GameObject stays active, so the
            // hand is invisible but its Animator still exists.
            var hand = Make("Tutorial Hand", c, typeof(Image), typeof(Animator));
            hand.C<Image>().enabled = false;
            // Tile 1 at x = 1 lies between the hero (x 0) and the first point (x 2); it halves the
            // time scale and shows the hand. Tile 2 at x = 8 lies between the last point (x 7) and
            // the portal (x 9); it restores a time scale of 1 without the hand.
            Tile("Tile 1", V(1, 0), "Eat the points! Time runs slow for now.", text, hand, true, .5f);
            Tile("Tile 2", V(8, 0), "Now into the portal.", text, hand, false, 1);
        }

        // the world
        for (int i = 0; i < 6; i++)
        {
            // Six points at x = 2 to 7, each a 0.5-unit trigger. Their names run "Point 1" to
            // "Point 6".
            var pt = Trigger("Point " + (i + 1), null, V(2 + i, 0), .5f, null, typeof(Animator), typeof(PointController), typeof(ColorTileController));
            // Colours cycle through the first four characterColor values: points 1 to 6 get values
            // 0, 1, 2, 3, 0, 1. The point and its tile always get the same colour.
            pt.C<PointController>().pointColor = pt.C<ColorTileController>().tileColor = (characterColor)(i % 4);
            // Adds an event on the "Break" clip that calls DestroyPoint at 0.2 s.
            pt.C<Animator>().AddEvent("Break", "DestroyPoint", .2f);
        }
        Trigger("Portal", null, V(9, 0), 1, "Portal");
        Trigger("Time Power Up", null, V(0, 1.5f), .5f, "Power Up", typeof(PowerUp_Time_Controller));
        Trigger("Speed Power Up", null, V(-2, 0), .5f, "Power Up", typeof(PowerUp_Speed_Controller));
        var water = Trigger("Water", null, V(4, -3.5f), 1, null, typeof(WaterController));
        // Centred at x = 4 with a width of 30, the water covers x = -11 to 19 along y = -3.5,
        // below the whole layout.
        water.C<BoxCollider>().size = V(30, 1, 1);
        water.C<WaterController>().hero = hero.C<HeroController>();
        // Patrols y = 3 between x = 2 and 8, starting at x = 5, at speed 2.
        Monster("Monster 1", 3, 2, 8, 5, characterColor.Red, 2);
        // Level 2's second monster patrols the points row (y 0) between x = 3.5 and 6.5, starting
        // at x = 5, at speed 1.5.
        if (n == 2) Monster("Monster 2", 0, 3.5f, 6.5f, 5, characterColor.Green, 1.5f);
        Scenery();
    }

    /// <summary>
    /// Btn is given no call, so the first click listener is only the button sound. The Animator's
    /// "Exit" clip calls DisableObject at 0.5 s, and the DisableObjectScript added next sits on the
    /// same object.
    /// </summary>
    static T Booster<T>(Transform c, string name, Action<T> use) where T : Component
    {
        var b = Btn(name, c, null);
        Tagged(b.gameObject, "Booster").AddComponent<Animator>().AddEvent("Exit", "DisableObject", .5f);
        b.gameObject.AddComponent<DisableObjectScript>();
        var t = b.gameObject.AddComponent<T>();
        // use runs before interactable is cleared. The returned component is the one added to the
        // button, so callers can set its fields after the fact.
        b.onClick.AddListener(() => { use(t); b.interactable = false; });
        return t;
    }

    static GameObject Icon(Transform c, string name)
    {
        // Icons carry the same "Exit" event at 0.5 s as the boosters, and are returned already
        // inactive.
        var i = Tagged(Make(name, c, typeof(Image), typeof(Animator), typeof(DisableObjectScript)), "Booster Icon");
        i.C<Animator>().AddEvent("Exit", "DisableObject", .5f);
        return Off(i);
    }

    /// <summary>A monster under its parent, patrolling two waypoints; its particles sit outside it.</summary>
    static void Monster(string name, float y, float x1, float x2, float x, characterColor color, float speed)
    {
        // The root owns the waypoints and the monster, and is stored as monsterParent. The
        // particle system is created at top level with no parent.
        var root = Make(name, null);
        var wps = Make("Waypoints", root.transform);
        Trigger("Waypoint A", wps.transform, V(x1, y), .5f, "Waypoint");
        Trigger("Waypoint B", wps.transform, V(x2, y), .5f, "Waypoint");
        // The monster's trigger is 0.9 units, slightly smaller than a 1-unit cell.
        var m = Trigger("Monster", root.transform, V(x, y), .9f, "Monster", typeof(Animator), typeof(MonsterController),
            typeof(MonsterPathFollower), typeof(WayPointColliderController), typeof(MonsterSpeedController));
        var mc = m.C<MonsterController>();
        mc.monsterColor = color; mc.monsterParent = root;
        mc.pixelParticleSys = At(name + " Particles", null, V(x, y), typeof(ParticleSystem)).C<ParticleSystem>();
        var pf = m.C<MonsterPathFollower>();
        // The same speed goes to both the path follower and the speed controller.
        pf.waypoint = wps; pf.moveSpeed = speed; pf.SlowdownTimeLimit = 5;
        m.C<MonsterSpeedController>().moveSpeed = speed;
    }

    static void Tile(string name, Vector3 pos, string text, Text textObject, GameObject hand, bool showHand, float timeScale)
    {
        // The BoxCollider comes from the type list rather than from Trigger, so its size and
        // isTrigger are not set here.
        var t = At(name, null, pos, typeof(BoxCollider), typeof(TutorialTileController)).C<TutorialTileController>();
        t.tutorialText = text; t.tutorialTextObject = textObject; t.tutorialHand = hand;
        // "Swipe Right" is passed as the hand's trigger name. showHand decides whether this tile
        // uses the hand.
        t.hand = showHand; t.handTrigger = "Swipe Right";
        t.changeTimeScale = true; t.timeScale = timeScale;
    }

    static void ChallengeUI(Transform c, GameController gc, SceneController sc, GameObject bg)
    {
        // The challenge controller is stored on the game controller and linked back to the scene
        // controller and the panel background.
        var cc = gc.challengeController = Make("Challenge", null, typeof(ChallengeController)).C<ChallengeController>();
        cc.sceneController = sc; cc.panelBG = bg;
        cc.imageServerUsername = "USERNAME"; cc.imageServerPassword = "PASSWORD";   // the image server's account, as the inspector sets it
        cc.currentPlayerText = Txt("Current Player", c);
        cc.challengeText = Txt("Challenge Text", c);
        cc.challengeImage = Img("Challenge Image", c);
        var cp = sc.challengePanel = Off(Make("Challenge Panel", c));
        var count = Make("Players", cp.transform, typeof(Slider), typeof(CountSliderController));
        var slider = count.C<Slider>();
        // The slider's maximum of 4 matches the four name fields. Each change passes the value cut
        // to an int, so 2.7 becomes 2.
        slider.maxValue = 4;
        slider.onValueChanged.AddListener(v => cc.ToggleInputFields((int)v));
        var cs = count.C<CountSliderController>();
        cs.player = true;
        cs.playerCountText = Txt("Player Count", cp.transform);
        // Fields "Name 1" to "Name 4" get placeholders "Player 1" to "Player 4", and each starts
        // hidden.
        cc.inputFields = Enumerable.Range(1, 4).Select(i =>
        {
            var f = Make("Name " + i, cp.transform, typeof(InputField)).C<InputField>();
            f.placeholder = Txt("Placeholder", f.transform, "Player " + i);
            return Hide(f);
        }).ToArray();
        // The count slider gets the GameObjects of the same four fields, in the same order as
        // cc.inputFields.
        cs.playerNameFields = cc.inputFields.Select(f => f.gameObject).ToArray();
        Btn("Continue", cp.transform, cc.SetPlayerNames);
        var sp = cc.challengeScorePanel = Off(Make("Scores Panel", c));
        // Four rank texts, one per possible player.
        cc.playerNameTexts = Enumerable.Range(1, 4).Select(i => Txt("Rank " + i, sp.transform)).ToArray();
        cc.loserText = Txt("Loser", sp.transform);
        Btn("Dare", sp.transform, cc.SetChallengeText);
        Btn("New Challenge", sp.transform, sc.RestarChallenge);
        // Going home passes the scene name to the scene controller's GoToScene.
        Btn("Home", sp.transform, () => sc.GoToScene("Home Screen"));
    }

    /// <summary>Asteroids (z 1..2) and satellites (z 3) drift behind the play layer (z 0).</summary>
    static void Scenery()
    {
        // The asteroid prefab has a trigger collider. The spawner at z = 1.5 receives it and has
        // two slot children at x = -8 and 8, both at y = 10.
        var rock = Engine.CreatePrefab("Asteroid");
        rock.AddComponent<Rigidbody>();
        rock.AddComponent<BoxCollider>().isTrigger = true;
        rock.AddComponent<AsteroidController>();
        var spawn = At("Asteroid Spawner", null, V(0, 10, 1.5f), typeof(AsteroidSpawnController));
        spawn.C<AsteroidSpawnController>().asteroidPrefab = rock;
        At("Slot 1", spawn.transform, V(-8, 10, 1.5f));
        At("Slot 2", spawn.transform, V(8, 10, 1.5f));
        // A 60 x 20 border far below the play area at y = -12.
        Trigger("Border", null, V(0, -12), 1, "Border").C<BoxCollider>().size = V(60, 1, 20);

        var slots = At("Satellite Slots", null, V(0, 0, 3), typeof(RandomSlotGenerator));
        At("Satellite Slot 1", slots.transform, V(-10, 7, 3));
        At("Satellite Slot 2", slots.transform, V(-10, -6, 3));
        var group = At("Satellite Group", null, V(-10, 7, 3), typeof(RandomizeController));
        var sat = Trigger("Satellite", group.transform, V(-10, 7, 3), 1, null, typeof(Rigidbody), typeof(SatelliteController)).C<SatelliteController>();
        // The satellite moves along y = 7 from x = -10 toward its target at x = 10. Its speed is
        // bounded by minSpeed and maxSpeed.
        sat.waypoint = Trigger("Satellite Target", group.transform, V(10, 7, 3), 1, null).transform;
        sat.minSpeed = .05f; sat.maxSpeed = .1f;

        At("Platform", null, V(-4, -1.5f), typeof(RotatingPlatformController)).C<RotatingPlatformController>().rotateSpeed = 45;
        var planet = At("Planet", null, V(-6, 5), typeof(TransformController)).C<TransformController>();
        // All three constant flags are set, and each is paired with its value: z 5, a 30 degree z
        // rotation and a uniform scale of 2.
        planet.constantPositionZ = planet.constantRotation = planet.constantScale = true;
        planet.zPosition = 5; planet.rotation = V(0, 0, 30); planet.scale = V(2, 2, 2);
        At("Stars", null, V(0, 0, 10), typeof(BackgroundMoveController)).C<BackgroundMoveController>().moveSpeed = .2f;
    }
}
