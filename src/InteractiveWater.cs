/*
 * Tracks whether something is in this trigger: entry sets started, and exit, run as a coroutine,
 * waits ten end-of-frame yields before clearing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InteractiveWater : MonoBehaviour
{
	private GameObject playerController;
	private RayCaster rayCaster;
	private GameObject lighter;
	private bool started = false;
	private int counter = 0;
	private int waitAmount = 10;
	
	public void Start ()
	{	
		playerController = GameObject.FindGameObjectWithTag("Player");
		rayCaster = playerController.GetComponent(typeof(RayCaster)) as RayCaster;
		lighter = GameObject.FindGameObjectWithTag("Lighter");
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if(!started)
			started = true;
	}
	
	public IEnumerator OnTriggerExit (Collider other)
	{
		if(started == true)
		{
			// With waitAmount at 10, the flag stays set for ten frames after exit, and counter
			// goes back to 0 for the next exit.
			while(counter < waitAmount)
			{
				yield return new WaitForEndOfFrame();
				counter++;
			}
			counter = 0;
			started = false;
		}
	}

	public void Update ()
	{
		
	}
}
