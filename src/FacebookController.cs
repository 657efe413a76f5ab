using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

using UnityEngine.SceneManagement;


/// <summary>
/// Persistent singleton that initialises the Facebook SDK, restores a saved login and sends
/// invites.
/// </summary>
public class FacebookController : MonoBehaviour
{
    public MainMenuSceneManager homeScreenManager;                          //home screen scene manager
    public static FacebookController facebookController;                    //singleton instance
    public GameObject loggedInImage;                                        //logged in icon
    private string userToken;                                               //user access token

    void Awake()
    {
        // if an instance of Data Controller already exists and you are trying to create another one
        if (facebookController == null)
        {
            facebookController = this;               //assign your singleton
            DontDestroyOnLoad(this.gameObject);
        }
        else if (facebookController != this)        // if there is already an instance of Data Controller
        {
            facebookController.homeScreenManager = homeScreenManager;   // the kept instance serves this scene's home screen
            facebookController.loggedInImage = loggedInImage;
            Destroy(this.gameObject);                // make sure there is no duplicate of your object
            return;                                  // the kept instance has already started the SDK
        }


        // Init completes asynchronously; anything that needs the SDK waits for InitCallback.
        if (!FB.IsInitialized)          //if the FB SDK is not initialized
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            // The flag is written only after a successful login and kept in PlayerPrefs, so later
            // launches log in again automatically. A missing key reads as an empty string.
            if (PlayerPrefs.GetString("LoggedIn") == "true")
            {
                LoginToFacebook();
            }
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Called by the SDK when its own UI hides or shows the game; timeScale 0 freezes all scaled
    /// time.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }


    public void LoginToFacebook()
    {
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
        // The result arrives later, in AuthCallback.
        FB.LogInWithReadPermissions(perms, AuthCallback);
    }


    private void AuthCallback(ILoginResult result)
    {
        // Success is judged by FB.IsLoggedIn, so both a cancel and an error reach the else branch.
        if (FB.IsLoggedIn)
        {

            var aToken = AccessToken.CurrentAccessToken;
            Debug.Log("Logged In: " + aToken.TokenString);
            
            
            // homeScreenManager must be set. This object survives scene loads; a later home screen's
            // copy hands its own manager and icon over before it goes.
            homeScreenManager.InitiateLogin(aToken.TokenString);            //sign up/ sign in user to the server with the token



            PlayerPrefs.SetString("LoggedIn", "true");
            loggedInImage.SetActive(true);
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions)
            {
                Debug.Log(perm);
            }
        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus false means the app is returning to the foreground.
        if (!pauseStatus)
        {
            //app resume
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                //Handle FB.Init
                FB.Init(() =>
                {
                    FB.ActivateApp();
                });
            }
        }
    }

    public void InviteFriends()
    {
        FB.Mobile.AppInvite(
        new Uri("https://fb.me/APP_LINK_ID"),
        new Uri("http://www.studio.example/wp-content/uploads/2016/07/BANNER_180_120.png"));

    }

    /// <summary>
    /// The token is stored only through this setter; AuthCallback does not set it.
    /// </summary>
    public void SetUserToken(string token)
    {
        userToken = token;
    }

    //accessor methods
    public string UserToken
    {
        get
        {
            return userToken;
        }
    }

}
