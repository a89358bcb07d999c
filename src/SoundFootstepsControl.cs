using UnityEngine;

public class SoundFootstepsControl : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// The footstep source is on only while a movement axis is non-zero; disabling it stops the
		// sound.
		if (Input.GetAxis ("Vertical") != 0 || Input.GetAxis ("Horizontal") != 0) {
			audio.enabled = true;
		} else {
			audio.enabled = false;
		}
	
	}
}
