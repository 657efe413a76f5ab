/*
 * Loads one challenge from a web endpoint and shows it in the UI. The Start coroutine requests
 * challengesUrl with a Basic Authorization header and hands a successful body to ProcessJsonData.
 * That method picks the entry at challengeIndex from the list array, shows its description, passes
 * description and image URL to ChallengeDataController, and starts GetImage to download the
 * picture into challengeImage. challengeLoaded turns true once the reply reports success or the
 * image arrives, and OnEnable repeats the request only while it is still false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;
using System.Text;

public class LiveChallengeController : MonoBehaviour
{

    public int challengeIndex;
    public string challengesUrl = "https://challenges.example/get.php?action=getChallenges";
    public Button playButton;
    public Text challengeText;
    public Image challengeImage;

    private bool challengeLoaded;
	
	IEnumerator Start () {

        string username = "YOUR_USERNAME";
        string password = "YOUR_PASSWORD";

        Dictionary<string, string> headers = new Dictionary<string, string>();
        // The header value is Base64 of the ISO-8859-1 bytes of username, a colon and password, as
        // Basic authentication expects.
        headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password)));
        WWW www = new WWW(challengesUrl, null, headers);

        yield return www;
        // On error only a log line is written and challengeLoaded stays false, so the next
        // OnEnable tries again.
        if (www.error == null)
        {
            ProcessJsonData(www.text);
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    void OnEnable()
    {
        if(!challengeLoaded)
            StartCoroutine(Start());
    }

    void ProcessJsonData(string jsonString)
    {
        JsonData jsonData = JsonMapper.ToObject(jsonString);


        ParsedJson parsedJson = new ParsedJson();
        // challengeIndex must be a valid position in the list array, and that entry needs
        // description and image keys.
        parsedJson.description = jsonData["list"][challengeIndex]["description"].ToString();
        parsedJson.imageUrl = jsonData["list"][challengeIndex]["image"].ToString();
        
        // Only text that equals lowercase true after trimming counts as success.
        if (jsonData["success"].ToString().Trim().Equals("true"))
        {
            challengeLoaded = true;
        }
        challengeText.text = parsedJson.description;
        SetChallengeDataText(parsedJson.description, parsedJson.imageUrl);

        StartCoroutine(GetImage(parsedJson.imageUrl));
        Debug.Log("array length : " + jsonData["list"].Count);
    }

    IEnumerator GetImage(string url)
    {
        string username = "YOUR_USERNAME";
        string password = "YOUR_PASSWORD";

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password)));
        WWW www = new WWW(url, null, headers);
        yield return www;
        if (www.error == null)
        {
            Texture2D txt = www.texture;
            Rect rec = new Rect(0,0,txt.width,txt.height );
            // The rect spans the whole downloaded texture and the pivot sits at its centre.
            challengeImage.overrideSprite = Sprite.Create(txt, rec, new Vector2(0.5f,0.5f));
            challengeLoaded = true;
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }

        // The button is enabled once the request ends, whether or not the image loaded.
        playButton.interactable = true;

    }

    public void SetChallengeDataText(string text, string imgUrl)
    {
        ChallengeDataController.challengeDataController.SetChallengeText(text);
        ChallengeDataController.challengeDataController.SetChallengeImage(imgUrl);
    }

}

/// <summary>
/// Filled by JsonMapper in MainMenuSceneManager's login, which matches the success and fbUrl fields
/// to JSON keys of the same names.
/// </summary>
[Serializable]
public class ParsedJsonLogin
{
    public string success;
    public string fbUrl;
}

[Serializable]
public class ParsedJson
{
    public string description;
    public string imageUrl;
}
