/*
 * Drives the in-level overlay, choosing which texts, trophies and buttons show for the preview,
 * pause and level-over states, and freezing play with Time.timeScale while a panel is up. Scene
 * changes go through the FadingController. Leaving for another scene destroys the
 * GameFlowController object, while restarting instead sets its restarted flag so Start skips the
 * preview. ResetLevelPanel hides everything these panels turn on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour 
{
	public GameObject levelPanel;
	public GameObject challengePanel;
	public GameObject panelBG;

	public GameObject gameOverText;
	public GameObject levelCompleteText;
	public GameObject pausedText;
	public GameObject levelsButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	public GameObject nextButton;
	public GameObject bigTrophiesEmpty;
	public GameObject[] bigTrophies;
	public GameObject[] bgElements;

	public Text goalText;
	public Text levelNumberText;
	public Text panelScoreText;

	public GameController gameController;
	public FadingController fadingController;

	public bool challengeLevel;
    public bool tutorialLevel;
 	
	// Use this for initialization
	void Awake () 
	{
		fadingController.gameObject.SetActive(true);
		
		// Replaces any assigned panelBG with the object tagged Panel BG and hides it before Start
		// decides whether to show it.
		panelBG = GameObject.FindGameObjectWithTag("Panel BG");
		panelBG.SetActive (false);
	}

	void Start()
	{
		// On a first entry, a challenge level shows its own panel while frozen and a normal level
		// shows the preview; after a restart no panel opens and play runs.
		if (challengeLevel && !GameFlowController.gameFlowController.LevelRestarted)
		{
			Time.timeScale = 0f;
			panelBG.SetActive (true);
			challengePanel.SetActive (true);
        }

		else if (!GameFlowController.gameFlowController.LevelRestarted)
		{
			PreviewPanel();
			Debug.Log ("preview");
		}

		else if (GameFlowController.gameFlowController.LevelRestarted)
		{
				Debug.Log ("no preview");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void PreviewPanel ()
	{
		Time.timeScale = 0f;

		// Reads goals[2], so goals needs at least three entries.
		goalText.text = "Goal: " + gameController.goals [2];
		levelNumberText.text = "Level " + gameController.levelNumber;

		bigTrophiesEmpty.SetActive (true);
		goalText.gameObject.SetActive (true);
		levelNumberText.gameObject.SetActive (true);
		levelsButton.SetActive (true);
		resumeButton.SetActive (true);

		panelBG.SetActive (true);
		levelPanel.SetActive (true);
	}

	void PausePanel ()
	{
		UpdateScoreText();
				
		// Lights the first TrophiesWon trophies, e.g. 2 won enables indices 0 and 1.
		for (int i = 0; i < gameController.TrophiesWon; i ++)
		{
			bigTrophies[i].SetActive (true);
		}

		bigTrophiesEmpty.SetActive (true);
		panelScoreText.gameObject.SetActive (true);

		levelsButton.SetActive(true);
		restartButton.SetActive(true);
		resumeButton.SetActive(true);

		pausedText.SetActive (true);

		panelBG.SetActive (true);
		levelPanel.SetActive (true);
	}

	void LevelOverPanel ()
	{
		UpdateScoreText();
		bigTrophiesEmpty.SetActive (true);
		panelScoreText.gameObject.SetActive (true);
				
		// Game over takes precedence when both flags are set; only a completed level saves level
		// data, and both show an interstitial.
		if (gameController.GameIsOver == true)
		{
			gameOverText.SetActive (true);
			levelsButton.SetActive(true);
			restartButton.SetActive(true);

			AdmobController.admobController.ShowInterstitial();
		}
		
		else if (gameController.LevelIsComplete)
		{
			for (int i = 0; i < gameController.TrophiesWon; i ++)
			{
				bigTrophies[i].SetActive (true);
			}
			
			levelCompleteText.SetActive (true);
			levelsButton.SetActive(true);
			restartButton.SetActive(true);
			nextButton.SetActive(true);
	
			LevelDataController.levelDataController.Save();

			AdmobController.admobController.ShowInterstitial();
        }
		
		panelBG.SetActive (true);
		levelPanel.SetActive (true);
    }
	
	public void ResetLevelPanel ()
	{
		pausedText.SetActive (false);
		levelCompleteText.SetActive (false);
		gameOverText.SetActive (false);
		levelNumberText.gameObject.SetActive (false);		
		goalText.gameObject.SetActive (false);		
		panelScoreText.gameObject.SetActive (false);		

		bigTrophiesEmpty.SetActive (false);

		// Fixed count of three, so bigTrophies needs at least three entries.
		for (int i = 0; i < 3; i ++)
		{
			bigTrophies [i].SetActive (false);
		}

		levelsButton.SetActive(false);
		resumeButton.SetActive(false);
		levelPanel.SetActive (false);
		nextButton.SetActive(false);

		panelBG.SetActive (false);
		restartButton.SetActive (false);
	}

	public void ToggleGameElements (bool x)
	{
		foreach (GameObject _element in bgElements)
		{
			_element.SetActive (x);
		}
	}

	public void PauseGame ()
	{
		ToggleGameElements (false);
		BoosterDataController.boosterDataController.DeactivateBoosterIcons();

		// Moves the camera to y 0 while keeping its x and z.
		Camera.main.transform.position = new Vector3 (Camera.main.transform.position.x, 0f, Camera.main.transform.position.z);
		Time.timeScale = 0;
		PausePanel();
	}

	public void RestartLevel ()
	{
		// The GameFlowController object is not destroyed here, unlike in the scene-leaving
		// methods, so Start reads this flag after the reload.
		GameFlowController.gameFlowController.ToggleLevelRestarted(true);
		// Time.timeScale persists across scene loads, so it is restored before fading to keep the
		// next scene from starting frozen.
		Time.timeScale = 1;
		fadingController.FadeOut (SceneManager.GetActiveScene().name);
	}

	public void RestarChallenge ()
	{
		Time.timeScale = 1;
		// Clearing the flag makes the next challenge scene show its challenge panel again.
		GameFlowController.gameFlowController.ToggleLevelRestarted(false);

		ChallengeDataController.challengeDataController.ResetData();

		// Loads a random entry from challengeLevels; an entry X gives the scene name "Challenge
		// Level X".
		fadingController.FadeOut ("Challenge Level " + 
		ChallengeDataController.challengeDataController.challengeLevels[Random.Range (0, ChallengeDataController.challengeDataController.challengeLevels.Length)]);
	}

	public void ResumeGame ()
	{
        // Only the challenge panel is hidden here; the level panel is left to ResetLevelPanel.
        if (challengeLevel)
		{
			challengePanel.SetActive(false);
		}

        ToggleGameElements (true);

		Time.timeScale = 1;
	}


	public void NextLevel ()
	{
		// Destroyed before leaving so its restarted flag does not carry into the next level.
		Destroy (GameFlowController.gameFlowController.gameObject);
		Time.timeScale = 1;
		fadingController.FadeOut ("Level " + gameController.nextLevelNumber);
	}

	public void LevelOver ()
	{
		Time.timeScale = 0;
		LevelOverPanel();
	}

	void UpdateScoreText ()
	{
		panelScoreText.text = "Points  " + gameController.Score;
	}

	public void GoToLevels ()
	{
		Destroy (GameFlowController.gameFlowController.gameObject);
		fadingController.FadeOut ("Levels Scene");
	}

	public void GoToScene (string x)
	{
		Destroy (GameFlowController.gameFlowController.gameObject);
		fadingController.FadeOut (x);
	}
}
