using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Booster_PowerUpController : MonoBehaviour {
    public Text boostCountText;
    public GameObject powerUpBoostIcon;
    int boostCount;

    GameObject[] powerUps;

    // Use this for initialization
    void Start()
    {
        // Collected once at Start; objects tagged Power Up created later are not in this array.
        powerUps = GameObject.FindGameObjectsWithTag("Power Up");
        // Checked only at Start; a count reaching zero later leaves the button enabled.
        boostCount = BoosterDataController.boosterDataController.PowerUpBoosterCount;
        // Turn off button if boost count = 0
        if (boostCount <= 0)
        {
            GetComponent<Button>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateBoostCount(); // Updates text to reflect how many boosts remain
    }

    void UpdateBoostCount()
    {
        boostCount = BoosterDataController.boosterDataController.PowerUpBoosterCount;
        boostCountText.text = boostCount + "";
    }

    /// <summary>
    /// Spends one power-up booster from the shared count.
    /// </summary>
    public void UpdatePowerUpBoostCount()
    {
        BoosterDataController.boosterDataController.SetPowerUpBoosterCount(-1);
    }

    public void ActivateIcon()
    {
        powerUpBoostIcon.SetActive(true);
    }
}
