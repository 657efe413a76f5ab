/*
 * Holds the level panel's texts, trophies, buttons and background, all assigned in the Inspector.
 * ResetLevelPanel turns off the texts, trophies, buttons, the panel and its background.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using LitJson;

public class PanelController : MonoBehaviour {

    [SerializeField] public GameObject levelPanel, panelBG; // Panel GameObject
    [SerializeField] public GameObject gameOverText, levelCompleteText, pausedText;

    [SerializeField] public GameObject levelsButton, restartButton, resumeButton, nextButton;

    [SerializeField] public GameObject bigTrophiesEmpty;
    [SerializeField] public GameObject[] bigTrophies;

    [SerializeField] public GameObject[] bgElements;

    [SerializeField] public Text goalText; // Level Goal Text
    [SerializeField] public Text levelNumberText; // Level Number Text
    [SerializeField] public Text panelScoreText;

    private void Start()
    {
    }

    // Update is called once per frame
    void Update () {
    }

    public void ResetLevelPanel()
    {
        pausedText.SetActive(false);
        levelCompleteText.SetActive(false);
        gameOverText.SetActive(false);

        // The Text components stay enabled; only their GameObjects are deactivated.
        levelNumberText.gameObject.SetActive(false);
        goalText.gameObject.SetActive(false);

        panelScoreText.gameObject.SetActive(false);

        bigTrophiesEmpty.SetActive(false);
        // Only the first three bigTrophies are hidden, so the array needs at least three entries
        // or this throws IndexOutOfRangeException. Any extra entries stay as they are.
        for(int i = 0; i < 3; i++)
        {
            bigTrophies[i].SetActive(false);
        }
        levelsButton.SetActive(false);
        resumeButton.SetActive(false);
        levelPanel.SetActive(false);
        nextButton.SetActive(false);
        panelBG.SetActive(false);
        restartButton.SetActive(false);
    }
}
