/*
 * Moves a page indicator along with a horizontal scroll view, one dot per Image under
 * sliderCounters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlotSliderController : MonoBehaviour {

    public ScrollRect plotSlider;

    public Sprite inactiveCounterSprite;
    public Sprite activeCounterSprite;
    public GameObject sliderCounters;
    public Image[] sliderCounterSprite;

    public List<bool> counterState;

    public float scrollNormVal;
    public int currentSliderCounter;
    public int totalCounters;

    // Use this for initialization
    void Start () {
        sliderCounterSprite = sliderCounters.GetComponentsInChildren<Image>();
        for (int i = 0; i < sliderCounterSprite.Length; i++)
        {
            counterState.Add(false);
        }
        // Marking the first state true keeps Update from advancing while the counter is still 0.
        counterState[0] = true;
    }
	
	// Update is called once per frame
	void Update () {
	
        Debug.Log(plotSlider.normalizedPosition.x + "");
        var scrollPos = plotSlider.horizontalNormalizedPosition;

        // Each counter owns a band of width scrollNormVal; with scrollNormVal 0.25 and counter 1,
        // a position of 0.3 falls in [0.25, 0.5), so dot 1 turns inactive and, as counterState[1]
        // is false, counter 2 becomes active.
        if (scrollPos >= currentSliderCounter * scrollNormVal && scrollPos < (currentSliderCounter + 1) * scrollNormVal)
        {
            Debug.Log("Counter Change");
            if (currentSliderCounter > 0)
            {
                sliderCounterSprite[currentSliderCounter].sprite = inactiveCounterSprite;
            }

            if (!counterState[currentSliderCounter])
            {
                currentSliderCounter++;
                sliderCounterSprite[currentSliderCounter].sprite = activeCounterSprite;
            }

        }
    }
}
