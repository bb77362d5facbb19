using UnityEngine;
using System.Collections;

public class VolumeControl : MonoBehaviour 
{
	private AudioPlayer[] audioPlayers;
	
	public int DefaultVolume;

	void OnEnable()
	{
		StartCoroutine(AudioSetup());
	}

	IEnumerator AudioSetup()
	{
		//Add a small delay on start to make sure everything is loaded before we change any values
		yield return new WaitForSeconds(0.1f);

		//There's a bug where the pref has a value of 0 if we use GetInt on first run
		if(PlayerPrefs.GetString("VolumeSetFirstTime_Flag") != "true")
		{
			// This runs only while the flag is unset, so saved volumes are overwritten with
			// DefaultVolume just once.
			SetInitialVolume();

			PlayerPrefs.SetString("VolumeSetFirstTime_Flag", "true");
		}
	}

	public void SetInitialVolume()
	{
		audioPlayers = FindObjectsOfType<AudioPlayer>();

		foreach(AudioPlayer thisPlayer in audioPlayers)
		{
			// Writes the default under each player's own pref key before asking it to apply the
			// volume.
			PlayerPrefs.SetInt(thisPlayer.AudioPlayerPref, DefaultVolume);
			thisPlayer.SetVolume();
		}
	}
	
	public void SetNewVolume()
	{
		audioPlayers = FindObjectsOfType<AudioPlayer>();

		foreach(AudioPlayer thisPlayer in audioPlayers)
		{
			thisPlayer.SetVolume();
		}
	}
}
