/*
 * On the first trigger entry by a Player-tagged collider, starts EventTriggered on every listed
 * IceRipple together; complete then blocks further entries.
 */
using UnityEngine;

[System.Serializable]

public class Event_IceRipple : MonoBehaviour{
	
	public IceRipple[] spawningAreas;
	public bool complete;
	
	public void Start () {
		
	}
	
	public void OnTriggerEnter(Collider other) {
		
	if(complete == false && other.tag == "Player") {
		
		for(int i = 0; i < spawningAreas.Length;i++) {
				TriggerIceRippleGroup(spawningAreas[i]);
			}
		complete = true;
		
	}
	}
	
public void TriggerIceRippleGroup(IceRipple array) {
	array.StartCoroutine(array.EventTriggered());
	
}
	

}
