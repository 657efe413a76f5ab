/*
 * Each test builds a level scene with Scenes.Level, usually through Play, which registers it,
 * starts it and resumes it. It then drives the hero with Engine.SetKey, Tap or Swipe and steps
 * frames until a condition holds. The cases check the start panel, the camera preview, a booster
 * icon across a pause, scoring and trophies, winning and losing with saved progress and counted
 * interstitial ads, monsters and power-ups, the challenge player setup and choice of level, and
 * where camera panning stops. Engine.Reset between phases makes later checks read what was saved
 * to dataPath and PlayerPrefs.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A level's play: preview, moving, scoring, its ends, monsters and power-ups.</summary>
public class LevelTests : SceneTest
{
    LevelScene l;

    /// <summary>
    /// goals and adCounts go straight to Scenes.Level, and extra runs inside the builder right
    /// after it, so the objects it makes belong to the scene. Resume reads l right after Start, so
    /// this relies on Start having run the builder.
    /// </summary>
    void Play(string scene, System.Action<LevelScene> extra = null, int[] goals = null, int[] adCounts = null)
    {
        Engine.RegisterScene(scene, () => { l = Scenes.Level(1, goals, adCounts: adCounts); extra?.Invoke(l); });
        Engine.Start(scene);
        Scenes.Resume(l);
    }

    /// <summary>
    /// Places one point pickup at each given x on the hero's row.
    /// </summary>
    static void Points(params float[] xs) { foreach (var x in xs) Scenes.Pickup<PointController>(x); }

    [Fact]
    public void LevelStartShowsItsGoalsAndPreviewPanel()
    {
        Engine.RegisterScene("Level 1", () => l = Scenes.Level(1, new[] { 10, 20, 30 }));
        Engine.Start("Level 1");
        Engine.Step();
        Assert.Equal(new[] { "10", "20", "30" }, l.game.goalText.Select(t => t.text));
        Assert.True(l.scene.goalText.gameObject.activeInHierarchy);
        // Of the goals 10, 20 and 30, the panel shows the last and highest one.
        Assert.Equal("Goal: 30", l.scene.goalText.text);
        Assert.Equal("Level 1", l.scene.levelNumberText.text);
    }

    [Fact]
    public void TapEndsTheCameraPreviewAndArrowsThenMoveTheHero()
    {
        Play("Level 1", l =>
        {
            var path = Make("Camera Path");
            Make("Waypoint Camera", path.transform).transform.position = new Vector3(0, 20, -10);
            var preview = l.cam.gameObject.AddComponent<StartCamPreview>();
            l.cam.gameObject.AddComponent<CamMoveController>();
            preview.moveSpeed = 2;
            preview.hero = l.hero;
            preview.waypoint = path;
        });
        var mover = l.hero.GetComponent<Hero_MoveController_Rotate>();
        var follow = l.cam.GetComponent<CamMoveController>();
        Engine.Step(30);
        // While the preview runs, neither the hero's mover nor the camera's follow script is
        // enabled, and the camera climbs toward the waypoint at y 20.
        Assert.False(mover.enabled || follow.enabled);
        Assert.True(l.cam.transform.position.y > 0.5f);     // the camera travels its path

        // The tap at the middle of the screen ends the preview and turns on both scripts; the
        // camera then matches the hero's y exactly.
        Engine.Tap(new Vector2(540, 960));
        Engine.Step();
        Assert.True(mover.enabled && follow.enabled);
        Engine.SetKey(KeyCode.UpArrow, true);
        Engine.Step(30);
        Assert.True(l.hero.transform.position.y > 1);
        Assert.Equal(l.hero.transform.position.y, l.cam.transform.position.y);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AShownBoosterIconExitsAtPauseAndIsGoneAfterResume()
    {
        GameObject icon = null;
        Play("Level 1", _ =>
        {
            icon = Make("Point Icon", null, typeof(Animator), typeof(DisableObjectScript));
            icon.tag = "Booster Icon";
            // Pausing must set the Exit trigger, whose event disables the icon half a second into
            // the animation.
            icon.GetComponent<Animator>().AddEvent("Exit", "DisableObject", .5f);
            icon.SetActive(false);                              // shown when a booster is spent
        });
        icon.SetActive(true);
        l.scene.PauseGame();
        Assert.Contains("Exit", icon.GetComponent<Animator>().triggers);
        Engine.Step(60);
        Assert.True(icon.activeSelf);                           // its exit waits in scaled time

        l.scene.ResumeGame();
        // After the resume, 60 steps (1 s) cover the 0.5 s event, so the icon is disabled by now.
        Engine.Step(60);
        Assert.False(icon.activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PointsScoreFifteenDoubledByTheBoosterAndWinTrophiesAtGoals()
    {
        // Goals 15, 45 and 100 with pickups at x 2, 4 and 6: the first gives 15 and lights star 0,
        // and with the booster on the next two give 30 each, so 15 + 30 + 30 = 75 reaches 45 but
        // not 100.
        Play("Level 1", _ => Points(2, 4, 6), new[] { 15, 45, 100 });
        Engine.SetKey(KeyCode.RightArrow, true);
        StepUntil(() => l.game.Score > 0, 60);
        Assert.Equal("15", l.game.scoreText.text);
        Assert.True(l.game.trophyStar[0].activeSelf);
        Assert.False(l.game.trophyStar[1].activeSelf);

        l.game.TogglePointBooster(true);
        // Past x 7, the hero has gone over all three pickups.
        StepUntil(() => l.hero.transform.position.x > 7, 120);
        Assert.Equal("75", l.game.scoreText.text);
        Assert.True(l.game.trophyStar[1].activeSelf);
        Assert.False(l.game.trophyStar[2].activeSelf);
    }

    [Fact]
    public void PortalCompletesTheLevelSavesProgressAddsTheImprovementAndShowsAnAd()
    {
        string file = Path.Combine(dataPath, "levelData.json");
        Directory.CreateDirectory(dataPath);
        // The saved high score is 15. This run collects 3 × 15 = 45 and touches the portal at x 8;
        // 45 reaches goal 30 but not 100, so two trophies are earned and 45 - 15 = 30 points are
        // added.
        File.WriteAllText(file, "{\"unlockedLevels\":[1],\"levelTrophies\":[1],\"levelHighScores\":[15]}");
        Play("Level 1", _ => { Points(2, 4, 6); Scenes.Pickup<BoxCollider>(8, "Portal"); }, new[] { 15, 30, 100 }, new[] { 0, 1 });
        Engine.SetKey(KeyCode.RightArrow, true);
        StepUntil(() => l.game.LevelIsComplete, 200);

        Assert.True(l.scene.levelCompleteText.activeInHierarchy && l.scene.nextButton.activeInHierarchy);
        Assert.True(l.scene.bigTrophies[1].activeInHierarchy);
        Assert.False(l.scene.bigTrophies[2].activeInHierarchy);
        Assert.Equal(30, l.points.TotalPoints);             // 45 beats the saved 15 by 30
        Assert.Equal(1, admob.Admob.Instance().InterstitialsShown);
        Assert.Empty(Engine.Errors);

        Engine.Reset();
        // After the Reset, a new LevelDataController reads 45 back from the file, and the file
        // lists level 2 as unlocked.
        Assert.Equal(45, Make("Level Data").AddComponent<LevelDataController>().GetLevelHighScore(1));
        var saved = JsonMapper.ToObject<LevelData>(File.ReadAllText(file));
        Assert.Equal(new[] { 1, 2 }, saved.unlockedLevels);
        Assert.Equal(new[] { 2 }, saved.levelTrophies);
    }

    [Fact]
    public void MonsterThenAfterARestartWaterEndTheGameAndTheSecondEndShowsAnAd()
    {
        // The monster is 3 to the right and the water 3 to the left: the first run walks right
        // into the monster, and the run after the restart walks left into the water. Only the
        // second end shows an ad.
        Play("Level 1", _ => { Scenes.Monster(new Vector3(3, 0, 0)); Scenes.Pickup<WaterController>(-3); }, adCounts: new[] { 1, 2 });
        Engine.SetKey(KeyCode.RightArrow, true);
        StepUntil(() => l.game.GameIsOver, 60);
        Assert.True(l.scene.gameOverText.activeInHierarchy);
        Assert.Equal(0, admob.Admob.Instance().InterstitialsShown);

        var first = l;
        // The right key is released before the restart, so the new run moves only with the left
        // key; l changes only when the builder runs again, which is what the next StepUntil waits
        // for.
        Engine.SetKey(KeyCode.RightArrow, false);
        Scenes.Click(l.scene.restartButton);
        StepUntil(() => l != first, 60);
        Engine.SetKey(KeyCode.LeftArrow, true);
        StepUntil(() => l.game.GameIsOver, 60);
        Assert.True(l.scene.gameOverText.activeInHierarchy);
        Assert.Equal(1, admob.Admob.Instance().InterstitialsShown);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AFistPunchesAMonsterTheExtraLifeSurvivesOneAndTheNextEndsTheGame()
    {
        MonsterController[] monsters = null;
        Play("Level 1", l =>
        {
            // One fist under the hero and monsters at x 3, 6 and 9: the fist is used up on the
            // first monster, the extra life absorbs the second and the third ends the game.
            var fists = Make("Fists", l.hero.transform).AddComponent<PowerUp_Invincible_Controller>();
            fists.fistCount = 1;
            Make("Fist", fists.transform);
            monsters = new[] { 3f, 6f, 9f }.Select(x => Scenes.Monster(new Vector3(x, 0, 0))).ToArray();
        });
        // Switched on after Play, so the booster is in place once the level has resumed.
        l.game.ToggleExtraLifeBooster(true);                // as the extra-life booster button does
        var fist = GameObject.Find("Fist");
        Engine.SetKey(KeyCode.RightArrow, true);
        StepUntil(() => monsters[0].IsDead, 60);
        Engine.Step();
        Assert.False(monsters[0].gameObject.activeSelf);
        Assert.True(monsters[0].pixelParticleSys.isPlaying);
        Assert.True(fist == null);

        // ExtraLifeBoost turning false marks the hit from the second monster; the game is not over
        // and that monster stays active.
        StepUntil(() => !l.game.ExtraLifeBoost, 60);
        Assert.False(l.game.GameIsOver);
        Assert.True(monsters[1].gameObject.activeSelf);
        StepUntil(() => l.game.GameIsOver, 60);
        Assert.True(l.scene.gameOverText.activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TimePowerUpHalvesMonsterSpeedForItsTimeLimit()
    {
        MonsterPathFollower monster = null;
        Play("Level 1", _ =>
        {
            monster = Scenes.Monster(new Vector3(0, 10, 0), 2, new Vector3(20, 10, 0)).GetComponent<MonsterPathFollower>();
            // The monster moves at 2. The power-up at x 2 halves that to 1 for SlowdownTimeLimit =
            // 1 s, so it is still 1 after 50 more steps (about 0.83 s) and must be back to 2
            // within 20 steps after that.
            monster.SlowdownTimeLimit = 1;
            Scenes.Pickup<PowerUp_Time_Controller>(2);
        });
        Engine.SetKey(KeyCode.RightArrow, true);
        StepUntil(() => monster.moveSpeed == 1, 60);
        Engine.Step(50);
        Assert.Equal(1, monster.moveSpeed);
        StepUntil(() => monster.moveSpeed == 2, 20);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ThePlayerSliderShowsNameFieldsThatKeepTheirFocusAndTheTypedNamePlaysFirst()
    {
        Slider slider = null;
        Engine.RegisterScene("Challenge Level 1", () =>
        {
            l = Scenes.Level(1, challenge: true);
            var cc = l.game.challengeController;
            var panel = l.scene.challengePanel.transform;
            slider = Make("Players", panel, typeof(Slider)).GetComponent<Slider>();
            slider.maxValue = 4;
            // The slider's value, cast to int, chooses how many name fields ToggleInputFields
            // shows.
            slider.onValueChanged.AddListener(v => cc.ToggleInputFields((int)v));
            var count = slider.gameObject.AddComponent<CountSliderController>();
            count.player = true;
            count.playerCountText = Make("Player Count", panel, typeof(Text)).GetComponent<Text>();
            cc.inputFields = Enumerable.Range(1, 4).Select(i =>
            {
                var f = Make("Name " + i, panel, typeof(InputField)).GetComponent<InputField>();
                f.placeholder = Make("Placeholder", f.transform, typeof(Text)).GetComponent<Text>();
                ((Text)f.placeholder).text = "Player " + i;
                f.gameObject.SetActive(false);
                return f;
            }).ToArray();
            // Four name fields, all hidden to begin with, each with the placeholder "Player 1" to
            // "Player 4".
            count.playerNameFields = cc.inputFields.Select(f => f.gameObject).ToArray();
        });
        Engine.Start("Challenge Level 1");
        Engine.Step(20);
        // 2 lies within 0 to 4 and differs from the starting 0, so onValueChanged fires and the
        // first two fields are shown.
        slider.value = 2;
        Engine.Step();
        var fields = l.game.challengeController.inputFields;
        Assert.Equal(new[] { true, true, false, false }, fields.Select(f => f.gameObject.activeSelf));

        fields[0].ActivateInputField();                     // the player taps the first name and types
        Engine.Step(2);
        // A field stays focused only while its object is active, so keeping focus after two steps
        // shows that nothing hid the shown fields.
        Assert.True(fields[0].isFocused);
        fields[0].text = "Ann";
        l.game.challengeController.SetPlayerNames();
        Assert.Equal("Ann", l.game.challengeController.currentPlayerText.text);
        // The second field is left empty, so its placeholder text stands in as that player's name;
        // there are two names because two fields are shown.
        Assert.Equal(new[] { "Ann", "Player 2" }, ChallengeDataController.challengeDataController.PlayerNames);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NewChallengeCanPickTheLastChallengeLevel()
    {
        var loaded = new List<string>();
        // foreach gives each loop a fresh n, so every builder loads its own level number.
        foreach (int n in new[] { 1, 2 })
            Engine.RegisterScene("Challenge Level " + n, () =>
            {
                l = Scenes.Level(n, challenge: true);
                l.challenge.challengeLevels = new[] { 1, 2 };   // as the home screen sets them
                loaded.Add(SceneManager.GetActiveScene().name);
            });
        Engine.Start("Challenge Level 1");
        for (int seed = 0; seed < 10; seed++)
        {
            Engine.Step(20);                                // past the fade-in
            // Each seed makes that restart's random pick repeatable, and ten seeds give level 2
            // ten chances to come up.
            UnityEngine.Random.InitState(seed);
            int count = loaded.Count;
            l.scene.RestarChallenge();
            StepUntil(() => loaded.Count > count, 60);
        }
        // Skip(1) leaves out the first load, so the level 2 load has to come from a restart.
        Assert.Contains("Challenge Level 2", loaded.Skip(1));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PannedCameraStopsAtTheMapsLeftEdge()
    {
        Camera cam = null;
        Engine.RegisterScene("Levels Scene", () =>
        {
            var bg = Make("Background", null, typeof(SpriteRenderer));
            bg.GetComponent<SpriteRenderer>().sprite =
                Sprite.Create(new Texture2D(2000, 1000), new Rect(0, 0, 2000, 1000), new Vector2(0.5f, 0.5f));
            cam = Make("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
            cam.tag = "MainCamera";
            var pan = cam.gameObject.AddComponent<CamPanHandler>();
            pan.bg = bg;
            pan.speed = pan.multiplier = 1;
        });
        Engine.Start("Levels Scene");
        Engine.Step();
        Engine.Swipe(new Vector2(100, 960), new Vector2(1000, 960), 10);
        Engine.Step(30);
        // The expected x is 5 × aspect - 10: an aspect of 0.5, for instance, stops the camera at
        // 2.5 - 10 = -7.5, however far the swipe drags past that.
        Assert.Equal(5 * cam.aspect - 10, cam.transform.position.x, 3);   // camXExtent - mapWidth
        Assert.Empty(Engine.Errors);
    }
}
