using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent store for challenge state, so ChallengeController can carry on where it left off
/// after the level is reloaded.
/// </summary>
public class ChallengeDataController : MonoBehaviour {

    public static ChallengeDataController challengeDataController;      //a singleton instance
    public int currentPlayerIndex;                                      //index of current player
    public string currentPlayerName;                                    //name of current player
    public string challengeText;                                        //challenge text
    public string challengeImageUrl;                                    //background challenge image url
    public int[] challengeLevels;                                       //levels within this challenge
    private int playerCount;                                            //total number of players
    private Dictionary<string, int> playerData;                         //player data (score and names)
    private List<string> playerNames;                                   //player names list
    private List<int> playerScores;                                     //player scores list
    


    private void Awake()
    {
        // if an instance of Challenge Data Controller already exists and you are trying to create another one
        if (challengeDataController == null)
        {
            // The first instance is kept across scene loads; any copy created when a scene loads
            // again is destroyed.
            challengeDataController = this;                         //assign this instance
            DontDestroyOnLoad(this.gameObject);
        }
        else if (challengeDataController != this)
        {
            Destroy(this.gameObject);                               // make sure there is no duplicate of this object
        }
    }

    // Use this for initialization
    void Start () {

        // PlayerNames returns null until this has run.
        playerNames = new List<string>();

	}
	
	// Update is called once per frame
	void Update () {
		
	}


    void OnlevelWasLoaded()
    {

    }

    /// <summary>
    /// Clears index, name, count, scores and player data, but keeps playerNames.
    /// </summary>
    public void ResetData()
    {
        currentPlayerIndex = 0;
        currentPlayerName = string.Empty;
        playerCount = 0;
        playerData = new Dictionary<string, int>();
        playerScores = new List<int>();
    }


    //accessor methods
    public int PlayerCount
    {
        get
        {
            return playerCount;
        }
    }

    public List<string> PlayerNames
    {
        get
        {
            return playerNames;
        }
    }

    public List<int> PlayerScores
    {
        get
        {
            return playerScores;
        }
    }

    public Dictionary<string, int> PlayerData
    {
        get
        {
            return playerData;
        }
    }


    //mutator methods
    public void SetPlayerCount(int count)
    {
        playerCount = count;
    }

    public void SetPlayerNames(List<string> names)
    {
        // Keeps the caller's list object, not a copy, so the caller's later changes show here.
        playerNames = names;
    }

    public void SetPlayerScores(List<int> scores)
    {
        playerScores = scores;
    }

    public void SetPlayerData(Dictionary<string, int> dict)
    {
        // As with the names, the caller's dictionary is kept by reference.
        playerData = dict;
    }

    public void SetChallengeText(string txt)
    {
        challengeText = txt;
    }

    public void SetChallengeImage(string imgUrl)
    {
        challengeImageUrl = imgUrl;
    }
}
