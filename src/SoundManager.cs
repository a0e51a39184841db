/*
 * Holds the game's audio sources and exposes one method per sound, so other scripts can play them
 * through the static staticscript_soundMgr reference. The reference is set on enable only if empty
 * and cleared when this instance is disabled. Awake applies the saved sound setting to the global
 * listener volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	
	public AudioSource audio_BG;


	public AudioSource audio_levelFailBG;
	public AudioSource audio_levelWinBG;
	

	public AudioSource audio_PlayAmbience;
	
	public AudioSource audio_btn;

	public AudioSource audio_levelFail;
	public AudioSource audio_levelWin;

	public AudioSource audio_skate;
	public AudioSource audio_jump;
	public AudioSource audio_fireWorks;
	public AudioSource audio_coin;
	public AudioSource audio_buy;
	public AudioSource audio_cameraEffects;
	public AudioSource audio_passThrough;
	public AudioSource audio_LandAfterAir;
	public AudioSource audio_Cheers;
	public static SoundManager staticscript_soundMgr ;

	void OnEnable () {
		if(staticscript_soundMgr == null)
		{
			staticscript_soundMgr = this;
		}
	}

	void OnDisable () {
		if(staticscript_soundMgr != null)
		{
			staticscript_soundMgr = null;
		}
	}


	void Awake()
	{
		// A stored status of 0, which is also what GetInt returns for an unset key, means sound on
		// at volume 1; any other value mutes all audio.
		if(PlayerPrefs.GetInt(GlobalVariables._sSoundStatus) == 0)
		{
			AudioListener.volume = 1;
		}else if(PlayerPrefs.GetInt(GlobalVariables._sSoundStatus) != 0)
		{
			AudioListener.volume = 0;
		}
	}
	void Start () {
	
	}

	public void BgSounds()
	{
		audio_BG.Play ();

		// The ambience source is played only when assigned.
		if(audio_PlayAmbience)
			audio_PlayAmbience.Play ();

	}
	
	public void ButtonSound()
	{
		audio_btn.Play();
	}

	public void FireWorks()
	{
		audio_fireWorks.Play();
	}
	
	/// <summary>
	/// Swaps the background music and ambience for the win cue and win background track; LevelFail
	/// does the same with the fail sources.
	/// </summary>
	public void LevelWin()
	{
		audio_BG.Stop();
		audio_PlayAmbience.Stop();
		audio_levelWin.Play();
		audio_levelWinBG.Play();
	}
	
	public void LevelFail()
	{
		audio_BG.Stop();
		audio_PlayAmbience.Stop ();
		audio_levelFail.Play();
		audio_levelFailBG.Play();
	}

	public void Jump()
	{
		audio_jump.Play();
	}

	public void Skate(bool play)
	{
		if(play)
			audio_skate.Play();
		else
			audio_skate.Stop();
	}

	/// <summary>
	/// Sets the skate loop volume directly; Unity keeps AudioSource volume within 0 to 1.
	/// </summary>
	public void skateVolume(float vol)
	{
		audio_skate.volume = vol;
	}
	public void passthrough()
	{
		audio_passThrough.Play();
	}
	public void LandAfterAir()
	{
		audio_LandAfterAir.Play();
	}
	public void CameraEffects()
	{
		audio_cameraEffects.Play();
	}

	public void CoinSound()
	{
		audio_coin.Play();
	}

	public void BuySound()
	{
		audio_buy.Play();
	}

	public void CheersSound()
	{
		audio_Cheers.Play();
	}
}
