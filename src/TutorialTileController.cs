/*
 * One-shot tutorial trigger: the first collision with a "Hero"-tagged object can set
 * Time.timeScale and show the hand image with an animator trigger or hide it, then writes the
 * tutorial text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTileController : MonoBehaviour {

	public string tutorialText;
	public Text tutorialTextObject;
	public GameObject tutorialHand;
	public string handTrigger;
	public float timeScale;
	public bool changeTimeScale;
	public bool hand;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter (Collision coll) {
		if (coll.gameObject.tag == "Hero") {
			if (changeTimeScale == true) {
				Time.timeScale = timeScale;
			}

			if (hand == true) {
				tutorialHand.GetComponent<Image>().enabled = true;
				tutorialHand.GetComponent<Animator>().SetTrigger(handTrigger);
			}
			// Hiding only happens while the hand object is active, and only its Image is disabled.
			if (hand == false && tutorialHand.activeSelf) {
				tutorialHand.GetComponent<Image>().enabled = false;
			}

			tutorialTextObject.text = tutorialText;
			// Removes just this component, so the tile remains but never fires again.
			Destroy (this);
		}
	}
}
