/*
 * Each test builds the home screen through Run, sometimes after seeding PlayerPrefs or a
 * levelData.json in dataPath first, and then checks how the menu, sound and level data reflect
 * that saved state. The last test needs no scene: it assembles a scroll view with three slides and
 * checks which counter dot each scroll position marks.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The home screen's saved settings and progress.</summary>
public class HomeTests : SceneTest
{
    HomeScene h;

    /// <summary>
    /// h is reassigned each time the builder runs, so after an Engine.Reset a second Run leaves h
    /// pointing at the new scene's objects; the single Step lets the scene's scripts start before
    /// the checks.
    /// </summary>
    void Run()
    {
        Engine.RegisterScene("Home Screen", () => h = Scenes.Home());
        Engine.Start("Home Screen");
        Engine.Step();
    }

    [Fact]
    public void SwitchesSavedOffStartOffAndNothingSavedStartsOn()
    {
        Run();
        Assert.True(h.menu.musicToggle.isOn && h.menu.sfxToggle.isOn);
        Assert.True(h.sound.audioSource.isPlaying);

        // Prefs written after the Reset are what the second Run starts from: both switches saved
        // as "false" must come up off, with the music stopped and the sound-effect source
        // disabled.
        Engine.Reset();
        PlayerPrefs.SetString("MusicOn", "false");
        PlayerPrefs.SetString("SfxOn", "false");
        Run();
        Assert.False(h.menu.musicToggle.isOn || h.menu.sfxToggle.isOn);
        Assert.False(h.sound.audioSource.isPlaying);
        Assert.False(h.sound.sfxController.GetComponent<AudioSource>().enabled);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ResetDataClearsProgressAndSettings()
    {
        string file = Path.Combine(dataPath, "levelData.json");
        Directory.CreateDirectory(dataPath);
        // Saved progress with a level 1 high score of 50, which GetLevelHighScore(1) reports
        // before the reset and which becomes 0 after it.
        File.WriteAllText(file, "{\"unlockedLevels\":[1,2],\"levelTrophies\":[3],\"levelHighScores\":[50]}");
        PlayerPrefs.SetInt("OldPlayer", 1);
        PlayerPrefs.SetString("MusicOn", "false");
        Run();
        Assert.Equal(50, h.levels.GetLevelHighScore(1));

        h.menu.ResetData();
        Assert.Equal(0, h.levels.GetLevelHighScore(1));
        Assert.False(File.Exists(file));
        Assert.False(PlayerPrefs.HasKey("MusicOn"));
        h.menu.GoToLevel(1);
        Assert.True(h.menu.tutorialPanel.activeSelf);       // the tutorial shows again
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ScrollingTheStoryMovesItsSlidesAndTheirCounterDotsFollow()
    {
        var on = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        var off = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
        var scroll = Make("Story", null, typeof(ScrollRect)).GetComponent<ScrollRect>();
        (scroll.viewport = (RectTransform)Make("Viewport", scroll.transform, typeof(RectTransform)).transform).rect = new Rect(-5, -5, 10, 10);
        (scroll.content = (RectTransform)Make("Content", scroll.viewport, typeof(RectTransform)).transform).rect = new Rect(-5, -5, 30, 10);
        var dots = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            var slide = Make("Slide", scroll.content).AddComponent<SlideController>();
            slide.transform.localPosition = new Vector3(10 * i, 0, 0);
            slide.counterSprite = dots[i] = Make("Counter", null, typeof(Image)).GetComponent<Image>();
            slide.activeSprite = on; slide.inactiveSprite = off; slide.rectangle = scroll.viewport.gameObject;
        }
        scroll.transform.position = new Vector3(540, 960, 0);  // where a screen-space canvas puts it
        Engine.Step(2);
        Assert.Equal(new[] { on, off, off }, dots.Select(d => d.sprite));

        // Worked through the setter: p.x = viewport.x + (-5) - (-5) - 0.5 * (30 - 10) = viewport.x
        // - 10, which puts the slide at local x 10 over the viewport and marks the middle dot; a
        // value of 1 shifts the content by 20, to the third slide.
        scroll.horizontalNormalizedPosition = 0.5f;
        Engine.Step(2);
        Assert.Equal(new[] { off, on, off }, dots.Select(d => d.sprite));
        scroll.horizontalNormalizedPosition = 1;
        Engine.Step(2);
        Assert.Equal(new[] { off, off, on }, dots.Select(d => d.sprite));
        Assert.Empty(Engine.Errors);
    }
}
