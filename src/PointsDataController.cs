/*
 * Keeps one running points total across scene loads: the first instance survives, and later copies
 * destroy themselves.
 */
using UnityEngine;

public class PointsDataController : MonoBehaviour
{
    public static PointsDataController pointsDataController;

    private int totalPoints;

    // Use this for initialization
    void Awake()
    {
        if (pointsDataController == null)
        {
            pointsDataController = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (pointsDataController != this)
        {
            Destroy(gameObject);
        }
    }

    public void UpdateTotalPoints(int points)
    {
        // Negative values subtract; adding 40 and then -15 leaves a total of 25.
        totalPoints = totalPoints + (points);
    }

    public int TotalPoints
    {
        get
        {
            return totalPoints;
        }
    }
}
