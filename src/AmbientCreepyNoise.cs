using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AmbientCreepyNoise : MonoBehaviour
{
	public AudioClip[] noises;
	public float delay; //Upper bound, in seconds, of the random wait after each noise check
	private bool waiting; //A check is waiting out its delay
	
	public void Start()
	{
	
	}

	public void Update()
	{
		// A new check starts only once the last one has waited out its delay.
		if(!waiting)
			StartCoroutine(CreepyNoises());
	}
	
	public IEnumerator CreepyNoises ()
	{
		// There is a 5 in 250 (2%) chance per check, and only when nothing is playing.
		if(UnityEngine.Random.Range(0,250) < 5 && !audio.isPlaying)
		{
			audio.clip = noises[UnityEngine.Random.Range(0, noises.Length)];
			audio.Play();
		}
		waiting = true;
		yield return new WaitForSeconds(UnityEngine.Random.Range(1f,delay));
		waiting = false;
	}

}
