using UnityEngine;
using System.Collections;

public class SpeakerAudio : MonoBehaviour {
	
	public AudioClip sound;
	public int startDelay;
	public GameObject speakerLight;
	private bool played;
	IEnumerator OnTriggerEnter() // The sound plays only once
	{
		if (!played) { // Once played, it won't play again
			yield return new WaitForSeconds (startDelay);
			if (played) yield break; // left, or already played by another entry, during the delay
			// The light turns green when playback starts.
			speakerLight.light.color = Color.green;
			audio.clip = sound;
			audio.Play();
			played = true;
		}
	}
	/// <summary>
	/// Leaving the trigger also marks the sound as played, so it will not start again on a later
	/// entry.
	/// </summary>
	void OnTriggerExit() { // If out of reach range, stop sound.
		played = true;
		audio.Stop();
	}
}
