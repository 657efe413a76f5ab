using System;
using System.Collections.Generic;

/// <summary>
/// The level progress that LevelDataController saves as JSON. Trophies and high scores are
/// indexed by level number minus one, so level 1 is at index 0; a level past the end has 0.
/// </summary>
[Serializable]
public class LevelData
{
    public List<int> unlockedLevels = new List<int>() { 1 };        //numbers of the unlocked levels, level 1 open at first
    public List<int> levelTrophies = new List<int>();               //best number of trophies won per level
    public List<int> levelHighScores = new List<int>();             //high score per level
}
