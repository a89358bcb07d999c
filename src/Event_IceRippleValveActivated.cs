/*
 * Starts a chain of ice ripple areas when the player presses the valve. Start splits spawningAreas
 * into runs of adjacent equal groupNumber, and WaitToStart waits frameWaitNumber coroutine steps
 * before setting started. FixedUpdate then triggers one group at a time, moving on when that
 * group's last area reports isComplete.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]

public class Event_IceRippleValveActivated : MonoBehaviour{
	
	public IceRipple[] spawningAreas;
	private Array activationGroups;
	private Array rippleArray;
	public bool started;
	public bool complete;
	public bool disable;
	public int frameWaitNumber;
	private int frameCounter;
	private int i;
	private RaycastHit hit;
	private RayCaster rayCaster;
	
	public void Start () {
		
		// Because key starts at 0, leading areas with groupNumber 0 join the first run. Numbers
		// 0,0,1,0 give three groups, since only neighbours merge.
		int key = 0;
		
		activationGroups = new Array();
		rippleArray = new Array();
		if(spawningAreas.Length != 0) {
		for(int i = 0; i < spawningAreas.Length; i++) {
		
			if(key == spawningAreas[i].groupNumber) {
				
			rippleArray.Add(spawningAreas[i]);
			
			} else {
			key = spawningAreas[i].groupNumber;
			
			if(rippleArray.length != 0) activationGroups.Add(rippleArray);
			
			rippleArray = new Array();
			rippleArray.Add(spawningAreas[i]);
			
			
			
			}
		}
		}
		if(rippleArray.length != 0) activationGroups.Add(rippleArray);
		// Needs an object tagged Player with a RayCaster; its hit is read every FixedUpdate.
		rayCaster = GameObject.FindGameObjectWithTag("Player").GetComponent<RayCaster>();

	}
	
	public IEnumerator WaitToStart() {
		while(frameCounter < frameWaitNumber) {
			yield return frameCounter++;
		}
		started = true;
		audio.Play();
	}
	
	public void FixedUpdate() {
		
		hit = rayCaster.hit;
	// The valve fires on E or left click, but only while the player's ray is hitting this object's
	// collider.
	if(Input.GetKeyDown("e")||Input.GetMouseButtonDown(0)) {
		// A positive frameCounter means a wait is running, so repeated presses start no second
		// coroutine.
		if(started == false && frameCounter == 0) {
		if(hit.collider == collider && hit.collider != null) {
	StartCoroutine("WaitToStart");
		}
		}
		}
		
	
		
// Same one-group-at-a-time sequence as the other ripple events.
if(started == true && complete == false) {
			
		if(i < activationGroups.length) {
			if(((activationGroups[i] as Array)[(activationGroups[i] as Array).length -1] as IceRipple).isComplete != true) {
					TriggerIceRippleGroup(activationGroups[i] as Array);
	
			}else{
				i++;
				}
			}else{
				complete = true;
			}
	}
		// With disable set, the object turns itself off once every group is done.
		if(complete == true && disable == true) gameObject.SetActive(false);
	}	
	
/// <summary>
/// Areas already started are skipped, so repeated calls start each area once.
/// </summary>
public void TriggerIceRippleGroup(Array array) {
	for(int i = 0; i < array.length;i++)	{
if((array[i] as IceRipple).started != true) {
(array[i] as IceRipple).StartCoroutine((array[i] as IceRipple).EventTriggered());
}
		
	}
	
}
	

}
