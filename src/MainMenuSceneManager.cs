/*
 * Drives the main menu: it restores sound settings, shows point and booster counts, and starts
 * scene changes through fadingController. Start wires the music and sound-effect toggles to
 * SoundController before setting them, shares challengeLevels with ChallengeDataController, and
 * reads totals from the points and booster singletons. Level buttons pass through a one-time
 * tutorial gate stored in PlayerPrefs. InitiateLogin sends a Facebook token to loginUrl and keeps
 * it only when the reply reports success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using LitJson;

public class MainMenuSceneManager : MonoBehaviour
{

    public FadingController fadingController;

    public GameObject tutorialPanel;

    public Text totalPointsText;

    /// <summary>
    /// Needs at least three entries, in the order point, power-up and extra-life booster.
    /// </summary>
    public Text[] boosterTexts;

    public Toggle musicToggle;
    public Toggle sfxToggle;

    public int[] challengeLevels;

    public string loginUrl = "https://challenges.example/get.php?action=login";

    /// <summary>
    /// Both flags start on and are overwritten in Start from SoundController and PlayerPrefs.
    /// </summary>
    private bool musicOn = true;
    private bool sfxOn = true;

    void Awake()
    {
        fadingController.gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {

        // Listeners are added before the toggles are set below, so a change of isOn there reaches
        // SoundController through PlayPauseMusic and PlayPauseSFX.
        musicToggle.onValueChanged.AddListener((value) =>
        {
            PlayPauseMusic(value);
        });

        sfxToggle.onValueChanged.AddListener((value) =>
        {
            PlayPauseSFX(value);
        });
    
        
        //--ChallengeLevels
        ChallengeDataController.challengeDataController.challengeLevels = challengeLevels;

        UpdateTotalPointsText();

        UpdateBoosterIconTexts();

        // Sets normal time speed on entering the menu, whatever scale a previous scene left.
        Time.timeScale = 1;

        // A saved "false" wins and switches off. Otherwise the controller's flag or a saved "true"
        // switches on; every case that fails the first test meets the else-if.
        if ((SoundController.soundController.MusicOn || PlayerPrefs.GetString("MusicOn").Equals("true")) && !PlayerPrefs.GetString("MusicOn").Equals("false"))
        {
            musicOn = true;
            musicToggle.isOn = true;
        }
        else if (!SoundController.soundController.MusicOn || PlayerPrefs.GetString("MusicOn").Equals("false"))
        {
            musicOn = false;
            musicToggle.isOn = false;
        }
        if ((SoundController.soundController.SfxOn || PlayerPrefs.GetString("SfxOn").Equals("true")) && !PlayerPrefs.GetString("SfxOn").Equals("false"))
        {
            sfxOn = true;
            sfxToggle.isOn = true;
        }
        else if (!SoundController.soundController.SfxOn || PlayerPrefs.GetString("SfxOn").Equals("false"))
        {
            sfxOn = false;
            sfxToggle.isOn = false;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    void UpdateBoosterIconTexts()
    {
        boosterTexts[0].text = BoosterDataController.boosterDataController.PointBoosterCount + "";
        boosterTexts[1].text = BoosterDataController.boosterDataController.PowerUpBoosterCount + "";
        boosterTexts[2].text = BoosterDataController.boosterDataController.ExtraLifeBoosterCount + "";
    }

    void UpdateTotalPointsText()
    {
        totalPointsText.text = PointsDataController.pointsDataController.TotalPoints + "";
    }

    public void GoToScene(string x)
    {
        fadingController.FadeOut(x);
    }

    public void GoToLevel(int level)
    {
        // The first call with no OldPlayer key only opens the tutorial and records the key; the
        // next call loads the level. For level 3 the scene name is Level 3.
        if (!PlayerPrefs.HasKey("OldPlayer"))
        {
            Debug.Log("OldPlayer Didnt Exist");
            tutorialPanel.SetActive(true);
            PlayerPrefs.SetInt("OldPlayer", 1);
            return;
        }
        fadingController.FadeOut("Level " + level);
    }
    
    public void GoToChallengeLevel()
    {
        // The integer Random.Range excludes its upper bound, so any element can be picked; with
        // levels {2, 5} the scene is Challenge Level 2 or Challenge Level 5.
        fadingController.FadeOut("Challenge Level " + (challengeLevels[Random.Range(0, challengeLevels.Length)]));
    }

    public void ResetData()
    {
        LevelDataController.levelDataController.DeleteData();
        // Deleting all PlayerPrefs also removes OldPlayer and the saved sound choices, so the
        // tutorial shows again on the next level start.
        PlayerPrefs.DeleteAll();
    }

    public void PlayPauseMusic(bool val)
    {
        musicOn = val;
        SoundController.soundController.PlayPauseMusic(musicOn);
    }

    public void PlayPauseSFX(bool val)
    {
        sfxOn = val;
        SoundController.soundController.PlayPauseSFX(sfxOn);
    }

    //sign up/ sign in the user to the server with the facebook token
    public void InitiateLogin(string token)
    {
        StartCoroutine(Login_Coroutine(token));
    }

    /// <summary>
    /// The token is kept in FacebookController only when the server answers success "true".
    /// </summary>
    IEnumerator Login_Coroutine(string token)
    {
        string username = "YOUR_USERNAME";
        string password = "YOUR_PASSWORD";

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password)));
        // The token goes into the query string as given, after the action parameter already in
        // loginUrl.
        WWW www = new WWW(loginUrl + "&token=" + token, null, headers);

        yield return www;
        if (www.error == null)
        {
            ParsedJsonLogin parsedJsonLogin = JsonMapper.ToObject<ParsedJsonLogin>(www.text);

            // Any reply other than the exact string true, and any request error, leaves the stored
            // token unchanged.
            if (parsedJsonLogin.success == "true")
            {
                FacebookController.facebookController.SetUserToken(token);
            }
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }


    public bool MusicOn
    {
        get
        {
            return musicOn;
        }
    }
    public bool SfxOn
    {
        get
        {
            return sfxOn;
        }
    }

}
