using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

/// <summary>
/// Persistent singleton holding which levels are unlocked, their trophies and high scores. The
/// first instance survives scene loads and reads levelData.json from
/// Application.persistentDataPath; later copies destroy themselves.
/// </summary>
public class LevelDataController : MonoBehaviour
{
    public static LevelDataController levelDataController;

    public bool sfxOn = true;                       //sound is on for the button and mute sounds

    private LevelData levelData;                    //level progress, saved as JSON
    private string dataPath;                        //save file path

    // Use this for initialization
    void Awake()
    {
        if (levelDataController == null)
        {
            levelDataController = this;
            DontDestroyOnLoad(gameObject);

            dataPath = Path.Combine(Application.persistentDataPath, "levelData.json");
            // Without a save file the progress starts with only level 1 open.
            if (File.Exists(dataPath))
            {
                levelData = JsonMapper.ToObject<LevelData>(File.ReadAllText(dataPath));
            }
            else
            {
                levelData = new LevelData();
            }
        }
        else if (levelDataController != this)
        {
            Destroy(gameObject);
        }
    }

    public void UnlockLevel(int level)
    {
        if (!levelData.unlockedLevels.Contains(level))
        {
            levelData.unlockedLevels.Add(level);
        }
    }

    public void UpdateLevelTrophies(int level, int trophies)
    {
        FillToLevel(levelData.levelTrophies, level);

        // Only a better result is kept.
        if (trophies > levelData.levelTrophies[level - 1])
        {
            levelData.levelTrophies[level - 1] = trophies;
        }
    }

    public int GetLevelHighScore(int level)
    {
        // A level never completed has no entry yet.
        if (level > levelData.levelHighScores.Count)
        {
            return 0;
        }

        return levelData.levelHighScores[level - 1];
    }

    public void UpdateLevelHighScores(int level, int score)
    {
        FillToLevel(levelData.levelHighScores, level);
        levelData.levelHighScores[level - 1] = score;
    }

    /// <summary>
    /// Changes are kept in memory until this writes them to the save file.
    /// </summary>
    public void Save()
    {
        File.WriteAllText(dataPath, JsonMapper.ToJson(levelData));
    }

    /// <summary>
    /// Back to the first state, with only level 1 open, and the save file removed.
    /// </summary>
    public void DeleteData()
    {
        levelData = new LevelData();
        File.Delete(dataPath);
    }

    //pad the list with zeros so it has an entry for the level
    void FillToLevel(List<int> list, int level)
    {
        while (list.Count < level)
        {
            list.Add(0);
        }
    }
}
