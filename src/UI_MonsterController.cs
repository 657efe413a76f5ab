using UnityEngine;

public enum characterColor {
	Yellow,
	Red,
	Green,
	Blue
};

public class UI_MonsterController : MonoBehaviour {

	public characterColor mColor;
	
	private Animator mAnim;

	// Use this for initialization
	void Awake () {
		mAnim = GetComponent<Animator> ();
		// The Animator's "Color" value follows enum order, Yellow 0 to Blue 3, so reordering the
		// enum changes the animation.
		mAnim.SetInteger ("Color", (int)mColor);
	}

	void OnEnable () {
		mAnim.SetInteger ("Color", (int)mColor);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
