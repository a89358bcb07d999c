/*
 * Turns a valve when the player's RayCaster hit is on it and one of the interact inputs is
 * pressed. The valve spins with its sound, the water sources and their sounds start or stop, the
 * cold areas get a new heat change, and WaterFill or WaterDrain then moves the water level
 * materials. onOff holds the direction of the last press and is shared with those coroutines,
 * which stop once it flips.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Event_WaterControl : MonoBehaviour
{
	public GameObject[] waterSources;
	public GameObject[] coldAreas;
	public bool isEnabled = true;
	public bool isFlowing = true;
	/// <summary>
	/// Frames of rotation per press; at 1 degree a frame, the default 120 turns the valve 120
	/// degrees.
	/// </summary>
	public int valveRotationCounter = 120;
	public GameObject[] waterSprays;
	public GameObject[] waterLevels;
	public bool controlsWaterLevel;
	private int controlInt = 0;
	private RaycastHit hit;
	private bool isValveRotating;
	private bool onOff = false;
	private int counterHandle;
	
	public void Start()
	{
		counterHandle = valveRotationCounter;
		Physics.IgnoreCollision(gameObject.collider,GameObject.FindGameObjectWithTag("Player").collider);
	}
	
	public void Update()
	{
		hit = ((RayCaster)GameObject.FindGameObjectWithTag("Player").GetComponent("RayCaster")).hit;
#region Valve Rotation
		// A press during a turn resets the countdown and reverses direction, since onOff has
		// already flipped.
		if(isValveRotating)
		{
			counterHandle--;
			if(onOff)
				transform.RotateAround(transform.position, transform.up, 1);
			else
				transform.RotateAround(transform.position, transform.up, -1);
			if(counterHandle <= 0)
			{
				audio.Stop();
				isValveRotating = false;
			}
		}
#endregion
	
		// Only this valve's own collider counts.
		if(hit.collider != null && hit.collider == collider)
		{
			if(Input.GetKeyDown("e") || Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.JoystickButton2))
			{
				onOff = !onOff;
				counterHandle = valveRotationCounter;
				isValveRotating = true;
				audio.Play();
				
				// The on and off blocks below both read this flag and each resets it to 0, so the
				// on block's reset keeps the off block from undoing the same press in this frame.
				controlInt = 1;
			}
		}
#region Turning water on
		if(isFlowing == false && controlInt == 1)
		{
			for(var x = 0; x < waterSources.Length; x++)
			{
				waterSources[x].particleEmitter.emit = true;
				waterSources[x].audio.Play();
			}
			
			// While water flows the cold areas change heat by -2.5; turning the water off sets
			// them back to 0.
			for(var y = 0; y < coldAreas.Length; y++)
			{
				((HeatChange)coldAreas[y].GetComponent("HeatChange")).change = -2.5f;
			}
			
			isFlowing = true;
			controlInt = 0;
			StartCoroutine(WaterFill());
		}
#endregion

#region Turning water off
		if(isFlowing == true && controlInt == 1)
		{
			for(var y = 0; y < coldAreas.Length; y++)
			{
				((HeatChange)coldAreas[y].GetComponent("HeatChange")).change = 0;
			}
			
			for(var x = 0; x < waterSources.Length; x++)
			{
				waterSources[x].particleEmitter.emit = false;
				waterSources[x].audio.Stop();
			}
			
			for(var z = 0; z < waterSprays.Length; z++)
			{
				Destroy(waterSprays[z]);
			}
			
			isFlowing = false;
			controlInt = 0;
			StartCoroutine(WaterDrain());
		}
		
	}
#endregion
	
	public IEnumerator WaterDrain ()
	{
		if(controlsWaterLevel)
		{
			float opacity;
			bool killSwitch;
			for(var y = 0; y < waterLevels.Length; y++)
			{
				((IcicleStab)waterLevels[y].GetComponent("IcicleStab")).StartStab();
			
				opacity = waterLevels[y].renderer.material.GetFloat("_Opacity");
				// Captures the valve state; a new press flips onOff and ends this drain partway.
				killSwitch = onOff;
				// Draining from the full level of 0.18 down to -0.18 spans 0.36, which is about
				// 515 steps of 0.0007 with a wait after each; levels drain one after another, not
				// together.
				while(opacity > -.18f)
				{
					opacity = opacity -.0007f;
					waterLevels[y].renderer.material.SetFloat("_Opacity", opacity);
					yield return new WaitForSeconds(.0001f);
					if(killSwitch != onOff)
						yield break;
				}
				((HeatChange)waterLevels[y].GetComponentInChildren(typeof(HeatChange))).change = -0.025f;
			}
		}
	}
	
	public IEnumerator WaterFill ()
	{
		if(controlsWaterLevel)
		{
			float opacity;
			bool killSwitch;
			// Each level's IcicleStab is reset before it fills; a yield break on a flip leaves any
			// later levels untouched.
			for(var y = 0; y < waterLevels.Length; y++)
			{
				((IcicleStab)waterLevels[y].GetComponent("IcicleStab")).state = 0;
				((IcicleStab)waterLevels[y].GetComponent("IcicleStab")).Reset();
				
				opacity = waterLevels[y].renderer.material.GetFloat("_Opacity");
				killSwitch = onOff;
				while(opacity < .18f)
				{
					opacity = opacity +.0007f;
					waterLevels[y].renderer.material.SetFloat("_Opacity", opacity);
					yield return new WaitForSeconds(.0001f);
					if(killSwitch != onOff)
						yield break;
				}
				((HeatChange)waterLevels[y].GetComponentInChildren(typeof(HeatChange))).change = -0.15f;
			}
		}
	}
}
