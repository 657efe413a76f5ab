using UnityEngine;
using UnityEngine.UI;

public class GoalMeterController : MonoBehaviour {


    public GameController gameController;                   //gameplay controller instance


    private float normVal;
    private float min = 0;
    private float max = 1f;
    private Slider slider;                  //ui goal meter slider

	// Use this for initialization
	void Start () {
        slider = GetComponent<Slider>();
        // The meter is full at the third-trophy score.
        max = gameController.goals[2];          //max value = score to win the 3rd trophy
	}

    // Update is called once per frame
    void Update()
    {
        // Float division: score 150 with goals[2] at 300 gives 0.5. A zero goal gives infinity or
        // NaN.
        normVal = gameController.Score / max;           //normalized value of current score
        slider.value = normVal;
    }
}
