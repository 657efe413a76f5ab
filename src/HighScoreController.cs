using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using System.Text;

/// <summary>
/// Fetches the current level's scores from the game server and sends the player's new high score
/// for it. The level number is read from the scene's GameController.
/// </summary>
public class HighScoreController : MonoBehaviour
{

    public string getScoresUrl = "https://challenges.example/get.php?action=getScores";
    public string setScoreUrl = "https://challenges.example/get.php?action=setScore";
    public List<int> scores = new List<int>();                  //scores of the current level, in the server's order

    private GameController gameController;

    void Awake()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    //get the level's scores from the server
    public void GetScores()
    {
        StartCoroutine(GetScores_Coroutine());
    }

    //send the level's new high score of the user to the server
    public void SetScore(int score)
    {
        StartCoroutine(SetScore_Coroutine(score));
    }

    /// <summary>
    /// The answer looks like {"success":"true","scores":[{"token":"T","score":120}]}. The list is
    /// refilled only when success reads "true".
    /// </summary>
    IEnumerator GetScores_Coroutine()
    {
        string username = "YOUR_USERNAME";
        string password = "YOUR_PASSWORD";

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password)));
        WWW www = new WWW(getScoresUrl + "&level=" + gameController.levelNumber, null, headers);

        yield return www;
        if (www.error == null)
        {
            JsonData jsonData = JsonMapper.ToObject(www.text);

            if (jsonData["success"].ToString().Trim().Equals("true"))
            {
                scores.Clear();
                for (int i = 0; i < jsonData["scores"].Count; i++)
                {
                    scores.Add((int)jsonData["scores"][i]["score"]);
                }
            }
        }
        else
        {
            Debug.Log("ERROR: " + www.error);
        }
    }

    IEnumerator SetScore_Coroutine(int score)
    {
        string username = "YOUR_USERNAME";
        string password = "YOUR_PASSWORD";

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", "Basic " + Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(username + ":" + password)));
        // The token is the one the login stored in FacebookController.
        WWW www = new WWW(setScoreUrl + "&level=" + gameController.levelNumber + "&token=" + FacebookController.facebookController.UserToken + "&score=" + score, null, headers);

        yield return www;
        if (www.error != null)
        {
            Debug.Log("ERROR: " + www.error);
        }
    }
}
