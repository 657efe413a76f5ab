using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The home screen's saved settings and progress.</summary>
public class HomeTests : SceneTest
{
    HomeScene h;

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
}
