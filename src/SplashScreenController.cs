/*
 * On start, waits waitTime seconds, then calls FadeOut with "Home Screen".
 */
using UnityEngine;
using System.Collections;

public class SplashScreenController : MonoBehaviour {

	public FadingController fadingController;
	public float waitTime = 1f;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(SplashScreen_Coroutine());
	}
	
	IEnumerator SplashScreen_Coroutine() {
		print("Game Started");

		// WaitForSeconds uses scaled time, so a zero Time.timeScale stalls this wait.
		yield return new WaitForSeconds(waitTime);
		
		fadingController.FadeOut("Home Screen");
	}
}
