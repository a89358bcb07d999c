using UnityEngine;
using System.Collections;

public class DelayedSourcePlayer : MonoBehaviour {
	public GameObject Obj;
	public bool played;
	public float delay;
	
	IEnumerator OnTriggerEnter () {
		// Plays another object's audio source once, after a delay in seconds.
		if (!played) {
			yield return new WaitForSeconds (delay);
			if (played) yield break; // an earlier entry's wait has played it
			Obj.audio.Play ();
			played = true;
		}
	}
}
