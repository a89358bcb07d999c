/*
 * Scripted electrical fire: a trigger entry waits startDelay seconds, then plays the electricity
 * clip on audioSource, sparks the emitters and flickers the lights until that clip ends, then
 * switches to a looping fire clip, fire lights and fire particles. state only moves forward: -1
 * idle, 0 sparking requested, 1 flickering, 2 switching to fire, 3 finished with Update idle.
 * Start must have disabled the fire particles, fire lights and spark emission before any of this
 * begins.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class Event_ElectricalFire : MonoBehaviour{
	
	public GameObject[] sparksParticleArray;
	public GameObject[] fireParticleArray;
	public bool startSparking;
	public bool isDoneSparking;
	public bool isFireStarted;
	public AudioClip fireSoundEffect;
	public int state = -1;
	public int startDelay;
	
	public GameObject[] lights;
	
	public GameObject audioSource;
	
	public GameObject[] fireLights;
	
	public GameObject coldArea;
	
	
	public void Start () {

	
	coldArea.SetActive(true);
	
	for(int i =0; i < fireParticleArray.Length;i++) {
		fireParticleArray[i].particleEmitter.enabled = false;
		fireParticleArray[i].particleEmitter.emit = false;
		fireParticleArray[i].SetActive(false);
		
		}
	
	for(int i =0; i < sparksParticleArray.Length;i++) {
		sparksParticleArray[i].particleSystem.enableEmission = false;
		sparksParticleArray[i].particleSystem.playOnAwake = false;
		// Staggers the sparks: emitter i waits i × 0.1 s, so the third one (i = 2) starts 0.2 s
		// after the first.
		sparksParticleArray[i].particleSystem.startDelay = i * 0.1f;
		// The child system copies its parent's delay so both start together.
		sparksParticleArray[i].transform.GetChild(0).particleSystem.startDelay = sparksParticleArray[i].particleSystem.startDelay;
		sparksParticleArray[i].particleSystem.Stop();
		
	}
		
		for(int i  =0; i < fireLights.Length;i++) {
		
		fireLights[i].light.enabled = false;
		

		
	}
		
		
		
	}
	
	/// <summary>
	/// Any collider can start this, with no tag check. Entries during the startDelay wait start
	/// nothing more once the first has set startSparking.
	/// </summary>
	public IEnumerator OnTriggerEnter(Collider other) {
		// This guard reads this object's own AudioSource, while the sequence plays the one on
		// audioSource.
		if(startSparking == false && audio.isPlaying == false) {
		yield return new WaitForSeconds(startDelay);
		if(startSparking == true) yield break; // an earlier entry's wait has started it
		coldArea.SetActive(true);
		startSparking = true;
		state = 0;//start the sparking process
		audioSource.audio.Play();//start the electricity audio clip.
		}
	}
	
	public void Update () {
		
		// Waits until the clip started in OnTriggerEnter reports playing, so this block runs once,
		// on the first frame with audio.
		if(state == 0 && audioSource.audio.isPlaying == true) {
			Debug.Log("Starting sparking");//turn on sparking
		
		for(int i =0; i < sparksParticleArray.Length;i++) {
		sparksParticleArray[i].particleSystem.enableEmission = true;
		sparksParticleArray[i].particleSystem.Play();
		
		}
		
		for(int i =0; i < lights.Length; i++) {
			lights[i].light.intensity = 1;
			float adjuster = Random.Range(-0.1f,0.1f);
			lights[i].light.intensity = lights[i].light.intensity + adjuster;
			lights[i].light.range = lights[i].light.range + adjuster;
		}
		
		// Intensity ends at 8 whatever the jitter above; only the range shift from that loop
		// remains.
		for(int i =0; i < lights.Length; i++) {
		lights[i].light.intensity = 8;
		}
		state = 1; //go into flashing mode.
		
		}
		
		if(state == 1) {//keep flashing
		if(audioSource.audio.isPlaying == false) {
			state = 2;
		}
		else {
		for(int i =0; i < lights.Length; i++) {
		// Toggles once per frame, so the flicker rate follows the frame rate.
		lights[i].light.enabled = !lights[i].light.enabled;
		}
		}
		
		
	}
		
		if(state == 2) {//if finished flashing  turn on the fire lights and stop sparking, turn on fire.
				// Clip, looping and volume are set before Play below, so the fire sound starts
				// with them.
				audioSource.audio.clip = fireSoundEffect;
				audioSource.audio.loop = true;
				audioSource.audio.volume = 0.15f;
		
		
		
		
		for(int i  =0; i < fireLights.Length;i++) {
		
		fireLights[i].light.enabled = true;
		

		
		}
		
		for(int i =0; i < sparksParticleArray.Length;i++) {
		sparksParticleArray[i].particleSystem.enableEmission = false;
		sparksParticleArray[i].particleSystem.playOnAwake = false;
		sparksParticleArray[i].particleSystem.Stop();
		
}
		
		for(int i =0; i < fireParticleArray.Length;i++) {
		fireParticleArray[i].particleEmitter.enabled = true;
		fireParticleArray[i].particleEmitter.emit = true;
		fireParticleArray[i].SetActive(true);
		
}
	     
		audioSource.audio.Play();
		state = 3;

	}
		
		
	}
}
