using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Runs a local challenge: each player plays the same level in turn, scores are stored by player
/// name, and after the last turn the lowest score is named loser.
/// </summary>
public class ChallengeController : MonoBehaviour {

    public int playerCount;                         //number of players in a round
    public int roundCount;                          //number of rounds in this challenge
    public InputField[] inputFields;                //input fields for Player Names,  at main menu
    public Text[] playerNameTexts;                  //Player name texts for the panel that shows the scores/ rankings
    public Text currentPlayerText;                  //current player name text displayed at the gameplay screen
    public Text loserText;                          //player with the lowest score text for the panel that shows the scores/ rankings
    public Text challengeText;                      //challenge text
    public Image challengeImage;
    public GameObject challengeScorePanel;       //Scores/ Rankings panel of the current players
    public GameObject panelBG;                      //Game Over panel(or gameplay panel) background
    public SceneController sceneController;         //Scene controller object
    public string imageServerUsername;              //image server account, set in the inspector rather than in the code
    public string imageServerPassword;

    private int currentPlayerIndex;                 //current player index
    private string loser = string.Empty;            //player with the lowest score
    private string currentPlayerName;               //player name of the current player
    private Dictionary<string, int> playerData;     //player names/ scores stored in a dictionary object
    private List<string> playerNames;               //list of player names entered in the main menu
    private List<int> playerScores;                 //list of player scores in the round


    private void Awake() {
        
        SetChallengeImage();
        challengeText.text = ChallengeDataController.challengeDataController.challengeText;
        
    }

    void OnLevelWasLoaded()
    {

    }

    // Use this for initialization
    void Start () {

        //Initialize variables
        playerData = new Dictionary<string, int>();
        playerNames = new List<string>();
        playerScores = new List<int>();

        //set default values in Input fields
        if(ChallengeDataController.challengeDataController.PlayerNames.Count > 0) {
            SetInputFields(ChallengeDataController.challengeDataController.PlayerNames);
        }
        
        // A restart reloads the scene and gives a fresh component, so the round state comes back
        // from the persistent ChallengeDataController. Without this the turn order would start
        // again at player 0.
        if (GameFlowController.gameFlowController.LevelRestarted)   //if level is just restarted from gameplay (to give other players a chance)
        {
            //reinitialize variables from DataController instance
            playerCount =               ChallengeDataController.challengeDataController.PlayerCount;
            // These are reference assignments, so from here on this component and
            // ChallengeDataController share one list and one dictionary.
            playerNames =               ChallengeDataController.challengeDataController.PlayerNames;
            playerData =                ChallengeDataController.challengeDataController.PlayerData;
            currentPlayerIndex =        ChallengeDataController.challengeDataController.currentPlayerIndex;
            currentPlayerName =         ChallengeDataController.challengeDataController.currentPlayerName;
            
            currentPlayerText.text = currentPlayerName;
            // Needs an object tagged "Scene Controller" with a SceneController in the loaded
            // scene, or GetComponent is called on null and throws.
            sceneController = GameObject.FindGameObjectWithTag("Scene Controller").GetComponent<SceneController>();
            print("start exec");
        }
        else                                                        //First initialization for challenge
        {
            currentPlayerIndex = 0;
            sceneController = GameObject.FindGameObjectWithTag("Scene Controller").GetComponent<SceneController>();
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    
    //Set default values of player input fields
    void SetInputFields(List<string> names)
    {
        //set values in input fields
        for (int i = 0; i < names.Count; i++)
        {
            // names.Count must not exceed inputFields.Length, or indexing throws.
            inputFields[i].text = names[i];
        }
    }


    //Set player names and scores in the challenge data controller instance
    public void SetPlayerNames()                         //called by the Continue button from menu panel
    {
        //check if player names/ scores are previously initialized
        if (playerNames.Count > 0)
        {
            // Clear empties the list object itself; after a restart that is the same list
            // ChallengeDataController holds.
            playerNames.Clear();
        }

        if (playerData.Count > 0)
        {
            playerData.Clear();
        }

        // examine each input field
        for (int i = 0; i < playerCount; i++)
        {
            //if no name is provided in the input field, use the default name in the input field placeholder
            if (inputFields[i].text == string.Empty)
            {
                // Names become dictionary keys, so two fields with the same text, typed or
                // placeholder, make Add throw. playerCount must not exceed inputFields.Length.
                playerData.Add(inputFields[i].placeholder.GetComponent<Text>().text, 0);
                playerNames.Add(inputFields[i].placeholder.GetComponent<Text>().text);
            }
            else        //use the name in this input field
            {
                playerData.Add(inputFields[i].text, 0);
                playerNames.Add(inputFields[i].text);

                Debug.Log("Player Added: " + inputFields[i].text);
            }
        }

        //set current player name info
        currentPlayerName = playerNames[0];
        // The first entered name plays first; with playerCount 0 the list is empty and reading
        // playerNames[0] throws.
        currentPlayerText.text = currentPlayerName;

        //update variables in the DataController
        ChallengeDataController.challengeDataController.SetPlayerNames(playerNames);
        ChallengeDataController.challengeDataController.SetPlayerData(playerData);
        // The index is left as Start set it, which is 0 for a new challenge.
        ChallengeDataController.challengeDataController.currentPlayerIndex = currentPlayerIndex;
        ChallengeDataController.challengeDataController.currentPlayerName = currentPlayerName;

        //resume the gameplay
        sceneController.ResumeGame();
        // Data is stored before play resumes so a restart for the next player can restore it.
        sceneController.ResetLevelPanel();
    }


    //displays the scores of all the current players at the level-end
    void ShowScores()
    {
        int i = 0;
        // The lowest score starts above any score, so the first player sets loser. With >= a tie
        // goes to the later entry in the dictionary's enumeration order.
        int min = int.MaxValue;

        currentPlayerText.enabled = false;          //don't show the current player's name during the scores

        //assign the scores to the scorePanel ui texts
        foreach (KeyValuePair<string, int> player in playerData)
        {
            // playerNameTexts needs at least as many entries as there are players.
            playerNameTexts[i].text = player.Key + ":   " + player.Value;
            
            if(min >= player.Value)         //set the loser name
            {
                min = player.Value;
                loser = player.Key;
            }

            i++;
        }

        loserText.text = "Loser:  " + loser;        //display loser name

        panelBG.SetActive(true);                   //show the panel for players' scores during the game
        challengeScorePanel.SetActive(true);
    }


    //set next player index
    public void UpdatePlayerIndex(int score)
    {
        // Every player but the last has the score recorded and the level restarted for the next
        // one. Example: playerCount 3 restarts after indices 0 and 1 and shows the rankings after
        // index 2.
        if (currentPlayerIndex < playerCount - 1)
        {
            // The indexer adds the name if it is missing rather than throwing.
            playerData[currentPlayerName] = score;

            //reinitialize new score list and new player data dictionary (from DataController)
            ChallengeDataController.challengeDataController.SetPlayerData(playerData);

            //increment player index count
            currentPlayerIndex++;

            currentPlayerName = playerNames[currentPlayerIndex];

            //reintialize data in ChallengeDataController variables
            ChallengeDataController.challengeDataController.currentPlayerIndex = currentPlayerIndex;
            ChallengeDataController.challengeDataController.currentPlayerName = currentPlayerName;

            //restart the same level so that the next player can try
            sceneController.RestartLevel();
        }
        else
        {
            //store final score for the last player
            playerData[currentPlayerName] = score;

            //reinitialize the playerData variable
            ChallengeDataController.challengeDataController.SetPlayerData(playerData);

            //show scores of all the players at the level-end
            ShowScores();
        }
    }

    public void SetChallengeText()
    {
        // Replaces the first 10 characters of the current text with the loser's name and a space;
        // text shorter than 10 characters throws.
        challengeText.text =  loser + " "+ challengeText.text.Substring(10);
    }


    public void SetChallengeImage()
    {
        // The download runs as a coroutine; the image stays as it is until the download finishes.
        StartCoroutine(GetImage(ChallengeDataController.challengeDataController.challengeImageUrl));
    }


    //Number slider, called at main menu
    public void SetPlayerCount(int count)
    {
        playerCount = count;
    }

    //Number slider, called at main menu
    public void ToggleInputFields(int count)
    {
        // count must not exceed inputFields.Length.
        int i;
        //initially, hide all input fields
        for(i = 0; i < inputFields.Length; i++)
        {

            inputFields[i].gameObject.SetActive(false);
        }

        //toggle on input fields (number of input fields = number of players/ rounds)
        for (i = 0; i < count; i++)
        {
            inputFields[i].gameObject.SetActive(true);
        }

        playerCount = count;
        // Also stored in ChallengeDataController, so the count survives a restart.
        ChallengeDataController.challengeDataController.SetPlayerCount(playerCount);
    }


    IEnumerator GetImage(string url)
    {

        Dictionary<string, string> headers = new Dictionary<string, string>();
        // HTTP Basic authorization: "name:password" encoded as ISO-8859-1 bytes, then Base64.
        headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(imageServerUsername + ":" + imageServerPassword)));

        WWW www = new WWW(url, null, headers);

        // Suspends until the request completes; on error the image is left unchanged.
        yield return www;


        if(www.error == null)
        {
            Texture2D txt = www.texture;
            // The rectangle covers the whole texture and the pivot is its centre.
            Rect rec = new Rect(0f, 0f, txt.width, txt.height);

            challengeImage.overrideSprite = Sprite.Create(txt, rec, new Vector2(0.5f, 0.5f));
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }
}
