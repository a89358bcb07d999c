/*
 * Plays IceRipple groups one after another once a checkpoint is reached, here read as this object
 * having a child. Start splits spawningAreas into runs of consecutive equal groupNumber, Update
 * launches WaitToStart, and after frameWaitNumber frames FixedUpdate triggers the current group
 * until its last ripple reports isComplete, then moves on to the next.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]

public class Event_IceRippleOnCheckpoint : MonoBehaviour{
	
	public IceRipple[] spawningAreas;
	private Array activationGroups;
	private Array rippleArray;
	public bool started;
	public bool complete;
	public bool disable;
	private Lighter lighter;
	public int frameWaitNumber;
	private int frameCounter;
	private int i;
	private RaycastHit hit;
	private RayCaster rayCaster;
	
	public void Start () {
		
		int key = 0;
		
		activationGroups = new Array();
		rippleArray = new Array();
		if(spawningAreas.Length != 0) {
		// Group numbers [2,2,3,2] give groups {2,2}, {3}, {2}: only adjacent equal numbers merge,
		// and each differing number opens a new run.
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
		// Needs objects tagged Lighter and Player carrying these components when Start runs.
		lighter = GameObject.FindGameObjectWithTag("Lighter").GetComponent<Lighter>();
		rayCaster = GameObject.FindGameObjectWithTag("Player").GetComponent<RayCaster>();

	}
	
	public IEnumerator WaitToStart() {
		while(frameCounter < frameWaitNumber) {
			// Yielding an int waits one frame, so the count is in frames.
			yield return frameCounter++;
		}
		started = true;
		audio.Play();
	}
	
	public void Update() {
		hit = rayCaster.hit;
// The checkpoint counts as reached once this object has any child. A wait already counting
// (frameCounter past 0) is not started again.
if (transform.GetChildCount() != 0 && 
    started == false && frameCounter == 0 &&
	complete == false )
{
    StartCoroutine("WaitToStart");
}
		
	}
	
	public void FixedUpdate() {
		
		if(started == true && complete == false) {
		if(i < activationGroups.length) {
			// Only the group's last ripple is checked; repeating the call each physics step
			// launches nothing twice because TriggerIceRippleGroup skips ripples already started.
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
if((array[i] as IceRipple).started != true) {
(array[i] as IceRipple).StartCoroutine((array[i] as IceRipple).EventTriggered());
}
		
	}
	
}
	

}
