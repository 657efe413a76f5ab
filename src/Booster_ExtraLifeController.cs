using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Booster_ExtraLifeController : MonoBehaviour
{
    public Text boostCountText;
    public GameObject extraLifeBoostIcon;
    int boostCount;

    // Use this for initialization
    void Start()
    {
        // Checked only at Start; a count reaching zero later leaves the button enabled.
        boostCount = BoosterDataController.boosterDataController.ExtraLifeBoosterCount;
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

    /// <summary>
    /// Polls the shared count each frame so the label follows changes made from any scene.
    /// </summary>
    void UpdateBoostCount()
    {
        boostCount = BoosterDataController.boosterDataController.ExtraLifeBoosterCount;
        boostCountText.text = boostCount + "";
    }

    /// <summary>
    /// Spends one extra-life booster from the shared count.
    /// </summary>
    public void UpdatePointBoostCount()
    {
        BoosterDataController.boosterDataController.SetExtraLifeBoosterCount(-1);
    }

    public void ActivateIcon()
    {
        extraLifeBoostIcon.SetActive(true);
    }
}
