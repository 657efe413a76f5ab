using UnityEngine;

/// <summary>
/// Persistent singleton that holds the movement setting and the restart flag across scene loads.
/// </summary>
public class GameFlowController : MonoBehaviour {

    public static GameFlowController gameFlowController;            //singleton instance
    public int challengePlayerCount;
    /// <summary>
    /// Read by GameController.Start, so a toggle applies when the next level starts.
    /// </summary>
    public bool heroMovementSwipe = true;                       //true if swipe is on for movement, false if manual hero button is to be used

    /// <summary>
    /// ChallengeController.Start reads this to tell a reload for the next player from a new
    /// challenge. It keeps its value until ToggleLevelRestarted changes it.
    /// </summary>
    private bool levelRestarted;                                //level is restarted
    private bool sfxOn;                                         //sound is on
   


    void Awake()
    {
        // if an instance of Data Controller already exists and you are trying to create another one
        if (gameFlowController == null)
        {
            gameFlowController = this;               //assign your singleton
            DontDestroyOnLoad(this.gameObject);
        }
        else if (gameFlowController != this)        // if there is already an instance of Data Controller
        {
            // Only the first instance survives, so settings are kept when a scene with its own
            // copy loads.
            Destroy(this.gameObject);                // make sure there is no duplicate of your object
        }
    }

    // Use this for initialization
    void Start () {
        // Start runs once for the kept instance, so scene loads do not reset the flag.
        levelRestarted = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //mutator methods
    public void ToggleLevelRestarted(bool x)
    {
        levelRestarted = x;
    }

   
    public void ToggleHeroMovement()
    {
        heroMovementSwipe = !heroMovementSwipe;
    }

    //accessor methods
    public bool LevelRestarted { get { return levelRestarted; } }
}
