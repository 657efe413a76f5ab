/*
 * Persistent audio controller that toggles music and sound effects, saving each choice to
 * PlayerPrefs as the text "true" or "false"; music is applied directly to the AudioSource, effects
 * through SFXController.CheckSFXOn.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundController : MonoBehaviour {

	public static SoundController soundController;
	public SFXController sfxController;
	public AudioSource audioSource;
	private MainMenuSceneManager mainMenuManager;
	private bool isLoaded;

	private bool musicOn = true;
	private bool sfxOn = true;


	/// <summary>
	/// The first instance becomes the static singleton and survives scene loads; any later copy
	/// destroys its own GameObject.
	/// </summary>
	void Awake() {
		if (soundController == null) {
			soundController = this;
			DontDestroyOnLoad (gameObject);
		} else if (soundController != this) {
			Destroy(gameObject);
		}

		audioSource = GetComponent<AudioSource> ();
	}

	// Use this for initialization
	void Start () {
	    
	}

	void OnLevelWasLoaded() {
		
	}

	public void PlayPauseMusic (bool music) {
		if (music == false) {
			musicOn = false;
			PlayerPrefs.SetString("MusicOn", "false");
			audioSource.Pause ();
		} else {
			musicOn = true;
			PlayerPrefs.SetString("MusicOn", "true");
			audioSource.Play ();
		}
	}

	public void PlayPauseSFX (bool sfx) {
		if (sfx == false) {
			sfxOn = false;
			PlayerPrefs.SetString("SfxOn", "false");
			// CheckSFXOn runs in both branches, only after the flag and the saved preference are
			// written.
			sfxController.CheckSFXOn();
		} else {
			sfxOn = true;
			PlayerPrefs.SetString("SfxOn", "true");
			sfxController.CheckSFXOn();
		}
	}

	public bool MusicOn {
		get {
			return musicOn;
		}
	}

	public bool SfxOn {
		get {
			return sfxOn;
		}
	}
}
