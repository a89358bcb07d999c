/*
 * On the first trigger entry, waits startDelay seconds, then plays the assigned clip on this
 * object's audio source once.
 */
using UnityEngine;
using System.Collections;

public class DelayedClipPlayer : MonoBehaviour {
	public AudioClip sound;
	public int startDelay;
	private bool played;
	
	IEnumerator OnTriggerEnter() {
		if (!played) {
			yield return new WaitForSeconds(startDelay);
			if (played) yield break; // an earlier entry's wait has played it
			audio.clip = sound;
			audio.Play();
			played = true;
		}
	}
}
