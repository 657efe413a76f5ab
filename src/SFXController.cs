/*
 * Plays one-shot sound effects through this object's AudioSource, which Start enables or disables
 * from the SoundController setting. Button and mute sounds also check the sfxOn flag on
 * LevelDataController.
 */
using UnityEngine;

public class SFXController : MonoBehaviour 
{
	public AudioClip buttonSound;
	public AudioClip muteSound;
	public AudioClip nanoEatSound;
	public AudioClip monsterEatSound;
	public AudioClip deathByEnemySound;
	public AudioClip deathByFallingSound;
	public AudioClip portalFallSound;
	public AudioClip portalSound;
	public AudioClip powerUpSound;

	bool sfxOn;
	bool falling;

	AudioSource sfxAudio;


	// Use this for initialization
	void Awake () 
	{
		// Fetched in Awake so the source exists before Start calls CheckSFXOn.
		sfxAudio = GetComponent<AudioSource>();
	}

	void Start ()
	{
		CheckSFXOn();
		falling = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	/// <summary>
	/// Call again whenever the setting changes, because a disabled AudioSource plays nothing and
	/// the play methods below are otherwise unconditional.
	/// </summary>
	public void CheckSFXOn ()
	{
		if (SoundController.soundController.SfxOn == false)
		{
			sfxAudio.enabled = false;
		}

		if (SoundController.soundController.SfxOn == true)
		{
			sfxAudio.enabled = true;
		}
	}

	/// <summary>
	/// Plays only when the LevelDataController flag is on and the source is also enabled by
	/// CheckSFXOn.
	/// </summary>
	public void PlayButtonSound ()
	{
		if (LevelDataController.levelDataController.sfxOn == true)
		{
			sfxAudio.PlayOneShot (buttonSound);
		}
	}

	public void PlayMuteSound ()
	{
		if (LevelDataController.levelDataController.sfxOn == true)
		{
			sfxAudio.PlayOneShot (muteSound);
		}
	}


	public void EatPixelSound ()
	{
		sfxAudio.PlayOneShot (nanoEatSound);
	}

	public void EatMonsterSound ()
	{
		sfxAudio.PlayOneShot (monsterEatSound);
	}

	public void CollisionEnemySound ()
	{
		sfxAudio.PlayOneShot (deathByEnemySound);
	}

	public void FallSound ()
	{
		sfxAudio.PlayOneShot (deathByFallingSound);
		print ("fallsound");
	}

	public void PortalFallSound ()
	{
		sfxAudio.PlayOneShot (portalFallSound);
	}

	public void PortalSound ()
	{
		sfxAudio.PlayOneShot (portalSound);
	}

	public void PowerUpSound ()
	{
		sfxAudio.PlayOneShot (powerUpSound);
	}
}
