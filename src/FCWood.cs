/*
 * Plays a random footstep clip while movement input is held and the player's SoundCast floorState
 * is 2, with a shorter step interval when shift is held. Update starts a coroutine on every such
 * frame, and the shared playing flag makes the extra coroutines skip until the current step's wait
 * ends.
 */
using UnityEngine;
using System.Collections;

public class FCWood : MonoBehaviour {
	public int state = 0;
	public GameObject playerController;
	public AudioClip[] footstepSounds;
	public bool playing =false;
	
	public void Start(){
    	audio.enabled = true;
	}
	
	public void Update () {
	    state = playerController.GetComponent<SoundCast>().floorState;
		   if(Input.GetAxis("Vertical") !=0 || Input.GetAxis("Horizontal") !=0)
	    		if(state == 2 )
				{
					if(Input.GetKey("left shift") || Input.GetKey("right shift"))
						StartCoroutine(Run());
					else
						StartCoroutine(Walk());
				}
	
	}
	
	public IEnumerator Walk() {
		if(!playing)
		{
			audio.clip = footstepSounds[Random.Range(0, footstepSounds.Length)]; 
			audio.Play();
			playing = true;
			// Steps are 0.6 s apart when walking and 0.3 s apart when running.
			yield return new WaitForSeconds(0.6f);
			playing = false;
		}
		yield return null;
	}
	
	public IEnumerator Run() {
		if(!playing)
		{
			audio.clip = footstepSounds[Random.Range(0, footstepSounds.Length)]; 
			audio.Play();
			playing = true;
			yield return new WaitForSeconds(0.3f);
			playing = false;
		}
		yield return null;
	}
}
