using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AudioPlayer : MonoBehaviour {
	public List<AudioClip> myAudioList; 							// A list of audio clips
	public AudioClip myGameOverBGM;									// Background music for game over screen
	public AudioSource mySource;									// The audio source component
	public bool NeedsToLoop;										// Does the sound clip need to loop
	public bool randomFromList; 									// Do you want to pick the sound clip randomly from the list
	public bool orderFromList;										// Continue the list one at a time
	public string AudioPlayerPref;									// Player preference string
	private int myClipID; 											// Audio clip id
	
	private void OnEnable () {
		myClipID = 0;
		// Requires at least one clip in myAudioList; playback always starts from index 0.
		mySource.clip = myAudioList[myClipID];
		SetVolume();
	}
	
	/*Grab the next clip to play*/
	public void GetNextTrack () {
		if (randomFromList) {
			// The integer Range excludes its max, giving 0 to Count-1; the same clip may repeat.
			myClipID = Random.Range (0, myAudioList.Count);
		}
		else if (orderFromList) {
			myClipID++;
			// Wraps to the start, e.g. with 3 clips the ids run 0, 1, 2, 0.
			if (myClipID > myAudioList.Count-1) {
				myClipID = 0;
			}
		}
	}
	
	/*Start playing a clip*/
	public void PlayAudio () {
		if (mySource != null ) {
			mySource.Stop();
			mySource.clip = myAudioList[myClipID];
			if (NeedsToLoop) {
				mySource.loop = true;
				mySource.Play();
			}
			else {
				mySource.Play();
			}
		}
	}
	
	/*Stop playing a clip*/
	public void StopAudio () {
		if (mySource != null ) {
			mySource.Stop();
		}
	}
	
	/*Change the background music to the game over track*/
	public void GameOverBGMChange () {
		mySource.Stop();
		mySource.loop = false;
		if (myGameOverBGM != null) {
			this.mySource.clip = myGameOverBGM;
			mySource.Play();
		}
	}
	
	public void SetVolume () {
		// GetInt returns 0 for a missing key, which mutes the source; a stored 75 gives 0.75.
		if (AudioPlayerPref != string.Empty) {
			// Get volume 0-100
			int volumeInt = PlayerPrefs.GetInt(AudioPlayerPref);
			// Convert to float 0-1
			this.mySource.volume = volumeInt/100.0f;
		}
	}
	
}
