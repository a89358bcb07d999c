/*
 * Same grouped, one-group-at-a-time ripple playback as the checkpoint variant, but started by a
 * Player-tagged collider entering this trigger. Start groups consecutive equal groupNumber values,
 * WaitToStart counts frameWaitNumber frames and plays this object's audio, and FixedUpdate
 * advances through the groups, setting complete after the last one and deactivating the object if
 * disable is set.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]

public class Event_IceRippleSequntial : MonoBehaviour{
	
	public IceRipple[] spawningAreas;
	private Array activationGroups;
	private Array rippleArray;
	public bool started;
	public bool complete;
	public bool disable;
	public int frameWaitNumber;
	private int frameCounter;
	private int i;
	
	public void Start () {
		
		int key = 0;
		
		activationGroups = new Array();
		rippleArray = new Array();
		// With key starting at 0, leading areas of group 0 join the first run directly; any other
		// first number opens a fresh run and the empty initial array is dropped.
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
		if(rippleArray.length != 0) activationGroups.Add(rippleArray);

	}
	
/// <summary>
/// Only the first Player entry starts it. After that, the running wait (frameCounter past 0) and
/// then started block it.
/// </summary>
public void OnTriggerEnter (Collider other) {
		if(started == false && frameCounter == 0 && other.tag == "Player") {
	StartCoroutine("WaitToStart");
		}
	}
	
	public IEnumerator WaitToStart() {
		while(frameCounter < frameWaitNumber) {
			yield return frameCounter++;
		}
		started = true;
		audio.Play();
	}
	
	
	
	public void FixedUpdate() {
		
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
		if(complete == true && disable == true) gameObject.SetActive(false);
	}
	
public void TriggerIceRippleGroup(Array array) {
	for(int i = 0; i < array.length;i++)	{
		// Ripples already started are skipped, so calling this every physics step launches each
		// one once.
		if((array[i] as IceRipple).started != true) {
(array[i] as IceRipple).StartCoroutine((array[i] as IceRipple).EventTriggered());
		}
	}
	
}
	

}
