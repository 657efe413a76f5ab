using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


//manages the gameplay for a level
public class GameController : MonoBehaviour {

    public int levelNumber;                     //level number of the current level
    public int nextLevelNumber;                 //next level number if it is a campaign level
    public Text scoreText;                      //current score during the gameplay
    public Text[] goalText;                     //3 goal texts for current level
    public GameObject heroControlButtons;       //hero control button layout
    public GameObject[] trophyStar;             //sequentially arranged trophy stars
    public SceneController sceneController;     //scene controller object
    public ChallengeController challengeController;     //challenge controller (a challenge is a set of levels)
    public HighScoreController highScoreController;     //high score controller for all campaign levels
    public bool hardLevel;                      //monster speed will be high
    public bool colorPoints;                    //tile scores of matched/ unmatched color
    public direction startingDirection;         //starting direction of hero for current level

    private GameObject[] boosters;              //booster objects available
    private GameObject[] monsters;              //monster objects available
    private int trophiesWon;                     //number of trophies won so far
    private int score;                          //current score
    private bool gameIsOver;                    //game is over flag
    private bool levelIsComplete;               //level is completed flag
    private bool pointBoost;                    //point boost flag
    private bool powerUpBoost;                  //powerup boost flag
    private bool extraLifeBoost;                //life boost flag

    
    /// <summary>
    /// Goals must be ascending and match trophyStar and goalText by index; GoalMeterController uses
    /// goals[2] as the full meter.
    /// </summary>
    public int[] goals = new int[3];            //score goals for the trophies


	// Use this for initialization
	void Awake () {

        // Monsters and boosters are cached once; objects spawned later are not in these arrays.
        monsters = GameObject.FindGameObjectsWithTag("Monster");                    //find all monsters in the scene level
        boosters = GameObject.FindGameObjectsWithTag("Booster");                    //find all boosters in the scene level

        // Needs an object tagged "HighScoreController" in the scene, or this throws.
        highScoreController = GameObject.FindGameObjectWithTag("HighScoreController").GetComponent<HighScoreController>();  //find the high score controller to receive highscores from server

	}

    private void Start()
    {
        //only send and receive score from server if it is a campaign level
        if (!sceneController.challengeLevel)
        {
            // Challenge levels never fetch or send server scores.
            highScoreController.GetScores();    //get high scores from server
        }

        //initialize variables
        gameIsOver = false;
        levelIsComplete = false;
        score = 0;
        UpdateGoalsText();          //show the 3 goal texts of the level

        //show the manual hero control buttons if swipe control option is off
        if (!GameFlowController.gameFlowController.heroMovementSwipe)
        {
            heroControlButtons.SetActive(true);
        }
    }
    
    // Update is called once per frame
    void Update () {
        UpdateScoreText();          //update current score ui text
        // Checked every frame, so a star appears as soon as its goal is reached.
        CheckGoal(score);           //check any achievement of trophy goal

    }


    //check if the player reached the goal score and win the associated trophy
    void CheckGoal(int x)
    {
        // Once the level has ended, later score changes award nothing.
        if(!gameIsOver && !levelIsComplete)         //continue only if the level is not finished and the player is not dead
        {
            // Each goal is tested separately, so passing several in one frame awards them all.
            // Example: goals 100, 200, 300 and a jump to 250 give trophiesWon 2 and stars 0 and 1.
            // trophiesWon never decreases.
            if (x >= goals[0] && trophiesWon < 1)        //first goal
            {
                trophiesWon = 1;
                trophyStar[0].SetActive(true);
            }

            if (x >= goals[1] && trophiesWon < 2)        //second goal
            {
                trophiesWon = 2;
                trophyStar[1].SetActive(true);
            }

            if (x >= goals[2] && trophiesWon < 3)        // third goal
            {
                trophiesWon = 3;
                trophyStar[2].SetActive(true);
            }
        }
    }

    //increase current score with the new amount
    public void UpdateScore(int x)
    {
        if (pointBoost)
        {
            // With the point booster, a 15-point tile adds 30.
            score += 2 * x;
        }
        else
        {
            score += x;
        }
    }

    //update the score text
    void UpdateScoreText()
    {
        scoreText.text = "" + score;
    }

    //update the goal texts
    void UpdateGoalsText()
    {
        for (int i = 0; i < 3; i++)
        {
            goalText[i].text = "" + goals[i];
        }
    }



    //slowdown the speed of the monsters temporarily (called from the BoosterScript)
    public void SlowDownMonsters()
    {
        foreach(GameObject monster in monsters)
        {
            // A destroyed Unity object compares equal to null, so monsters killed since Awake are
            // skipped.
            if(monster == null)         //if the monster is destroyed, continue to the next monster
            {
                continue;
            }

            MonsterPathFollower mp = monster.GetComponent<MonsterPathFollower>();

            if (powerUpBoost)           //increase slowdown duration when  powerupboosr is activated
            {
                // The doubled limit is written back to the monster, so each call with the booster
                // doubles it again: 5, 10, 20.
                mp.SetSlowDownTimeLimit(mp.SlowdownTimeLimit * 2);
            }

            mp.SlowDown();
        }
        
    }

    //mutator methods
    public void TogglePointBooster(bool x)
    {
        pointBoost = x;
    }

    public void TogglePowerUpBooster(bool x)
    {
        powerUpBoost = x;
    }

    public void ToggleExtraLifeBooster(bool x)
    {
        extraLifeBoost = x;
    }



    //if the player won the level
    public void LevelCompleted()
    {
        
        // In a challenge the score goes to ChallengeController, which restarts the level for the
        // next player or shows the rankings. Nothing is unlocked or saved, and LevelOver is not
        // called here.
        if (sceneController.challengeLevel)
        {
            challengeController.UpdatePlayerIndex(score);
        }
        else
        {
            // Tutorials end the level without unlocking, trophies or high scores.
            if (sceneController.tutorialLevel)
            {
                levelIsComplete = true;
            }
            else
            {
                levelIsComplete = true;

                //deactivate booster icons for current player
                BoosterDataController.boosterDataController.DeactivateBoosterIcons();

                //unlock new level
                LevelDataController.levelDataController.UnlockLevel(nextLevelNumber);

                //update trophies won in the level
                LevelDataController.levelDataController.UpdateLevelTrophies(levelNumber, trophiesWon);

                //save user high score if it is higher
                UpdateHighScore();
            }
            // Reached for tutorial and campaign levels alike.
            sceneController.LevelOver();
        }
        
    }

    //if the player lose the level
    public void GameOver()
    {
        if (sceneController.challengeLevel)
        {
            // In a challenge, a loss also ends the player's turn, with the score reached so far.
            challengeController.UpdatePlayerIndex(score);
        }
        else
        {
            if (sceneController.tutorialLevel)
            {
                gameIsOver = true;
                sceneController.LevelOver();
            }
            else
            {
                gameIsOver = true;
                BoosterDataController.boosterDataController.DeactivateBoosterIcons();

                //zoom out the camera angle to show surroundings
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 0, Camera.main.transform.position.z);

                sceneController.LevelOver();

                //pull scores from server when the level is over
                highScoreController.GetScores();
            }
        }
        
    }

    //filter the high score and save it to the server
    public void UpdateHighScore()
    {
        highScoreController.GetScores();

        // Read before the update below, so the difference is the improvement.
        int levelHighScore = LevelDataController.levelDataController.GetLevelHighScore(levelNumber);

        if (score > levelHighScore)                                                                          //if current score is higher than previous high score
        {
            LevelDataController.levelDataController.UpdateLevelHighScores(levelNumber, score);              //update user level high score
            // Total points grow by the improvement only: a stored 120 beaten with 150 adds 30.
            PointsDataController.pointsDataController.UpdateTotalPoints(score - levelHighScore);            //increment the total number of points by the increment number of high score

            // The server only receives scores that beat the stored level high score.
            highScoreController.SetScore(score);                    //send completion score of user to the server
            
            
        }
    }




    //accessor methods
    public bool GameIsOver
    {
        get
        {
            return gameIsOver;
        }
    }

    public bool LevelIsComplete
    {
        get
        {
            return levelIsComplete;
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
    }

    public int TrophiesWon
    {
        get
        {
            return trophiesWon;
        }
    }

    public bool PowerUpBoost
    {
        get
        {
            return powerUpBoost;
        }
    }

    public bool ExtraLifeBoost
    {
        get
        {
            return extraLifeBoost;
        }
    }
}
