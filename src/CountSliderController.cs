using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns a slider position into a count from 0 to 4 and shows that many player name fields.
/// </summary>
public class CountSliderController : MonoBehaviour {

    public int playerCount;                         //number of players/ rounds in the challenge
    public Text playerCountText;                    //number of players/ rounds ui text
    public GameObject[] playerNameFields;           //player input fields 

    public bool player;                             //true if the slider is used for players, false if it is used for rounds

    private Slider countSlider;                     //number slider

    

	// Use this for initialization
	void Start () {
        countSlider = GetComponent<Slider>();

	}
	
	// Update is called once per frame
	void Update () {
        // The text is written before the count is recomputed below, so it shows the previous
        // frame's count.
        UpdatePlayerCountText();            //update ui text to show player count

        //get the normalized value of the slider pointer 
        float value = countSlider.normalizedValue;
        
        
        // The normalized range is cut into quarters: 0.6 gives 2, 0.8 gives 3, and only exactly 1
        // gives 4. This runs every frame, but only fields whose state changes are toggled.
        if(value >= 0 && value < 0.25f)
        {
            playerCount = 0;
            TogglePlayerFields(0);
        }

        if (value >= 0.25f && value < 0.50f)
        {
            playerCount = 1;
            TogglePlayerFields(1);
        }

        if (value >= 0.50f && value < 0.75f)
        {
            playerCount = 2;
            TogglePlayerFields(2);
        }

        if (value >= 0.75f && value < 1)
        {
            playerCount = 3;
            TogglePlayerFields(3);
        }

        if(value >= 1)
        {
            playerCount = 4;
            TogglePlayerFields(4);
        }


	}



    //update ui text
    void UpdatePlayerCountText()
    {
        if(player)       //if the slider is used to control the count of players in the challenge
        {
            playerCountText.text = "Player:" + playerCount;
        }
        else                //if the slider is used for round-count
        {
            playerCountText.text = "Round:" + playerCount; 
        }
        
    }

    //hides and shows input fields according to the player count
    void TogglePlayerFields(int count)
    {
        int i;

        // A slider used for rounds toggles no fields.
        if (player)
        {
            //hide the player input fields beyond the count; the shown ones stay active, so typing keeps its focus
            for (i = count; i < playerNameFields.Length; i++)
            {

                playerNameFields[i].SetActive(false);
            }

            //show only the player input fields for the current slider count (playerCount player input fields)
            for (i = 0; i < count; i++)
            {

                // count must not exceed playerNameFields.Length.
                playerNameFields[i].SetActive(true);
            }
        }
       
    }

    
}
