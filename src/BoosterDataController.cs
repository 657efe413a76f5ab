using UnityEngine;

/// <summary>
/// Holds the three booster counts for the whole game; other scripts reach it through the static
/// field.
/// </summary>
public class BoosterDataController : MonoBehaviour {
    public static BoosterDataController boosterDataController;
    GameObject[] boosterIcons;

    public int pointBoosterCount = 5;
    public int powerUpBoosterCount = 5;
    public int extraLifeBoosterCount = 5;

    /// <summary>
    /// Only the first instance persists. The icon lookup still runs on a duplicate, because Destroy
    /// takes effect later.
    /// </summary>
    void Awake()
    {
        if(boosterDataController == null)
        {
            boosterDataController = this;
            DontDestroyOnLoad(gameObject);
        } else if(boosterDataController != this)
        {
            Destroy(gameObject);
        }
        boosterIcons = GameObject.FindGameObjectsWithTag("Booster Icon");
    }

    void OnLevelWasLoaded() // Runs at the start of each level since this is not on "initial" scene
    {
        Debug.Log("Loaded");
        boosterIcons = GameObject.FindGameObjectsWithTag("Booster Icon");
    }

    /// <summary>
    /// Each icon needs an Animator with an Exit trigger. The icons are looked up here, while the
    /// shown ones are active, since the lookup skips inactive objects.
    /// </summary>
    public void DeactivateBoosterIcons() // Loop through all boosterIcons and exit them
    {
        boosterIcons = GameObject.FindGameObjectsWithTag("Booster Icon");
        foreach(GameObject elem in boosterIcons)
        {
            elem.GetComponent<Animator>().SetTrigger("Exit");
        }
    }

    public int PointBoosterCount
    {
        get { return pointBoosterCount; }
    }
    public int PowerUpBoosterCount
    {
        get { return powerUpBoosterCount; }
    }
    public int ExtraLifeBoosterCount
    {
        get { return extraLifeBoosterCount; }
    }

    /// <summary>
    /// Adds x rather than assigning; pass -1 to spend one. Nothing stops the count going below
    /// zero.
    /// </summary>
    public void SetPointBoosterCount(int x)
    {
        pointBoosterCount = pointBoosterCount + x;
    }
    public void SetPowerUpBoosterCount(int x)
    {
        powerUpBoosterCount = powerUpBoosterCount + x;
    }

    public void SetExtraLifeBoosterCount(int x)
    {
        extraLifeBoosterCount = extraLifeBoosterCount + x;
    }
}
