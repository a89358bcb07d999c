/*
 * Reacts to objects tagged Trigger entering this collider, and each flag lets its event fire only
 * once. PipeSpawn spawns water and spray prefabs. LightOff darkens the listed lights and the
 * ambient light. CeilingFall gives fallingObj a Rigidbody so that it drops.
 */
using UnityEngine;

public class Triggers : MonoBehaviour {
	public GameObject water;
	public GameObject waterSpray;
	public bool pipeSpawned = false;
	public bool closed = false;
	public bool activated = false;
	
	public bool ceiling = false;
	public bool lighting = false;
	public GameObject fallingObj;
	
	public GameObject[] lights;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.tag == "Trigger") {
			// Did an object enter the trigger box?
			
			if (collision.gameObject.name == "PipeSpawn" && pipeSpawned == false) {
				pipeSpawned = true;
				// Positions and rotations are fixed world coordinates for one scene layout.
				Instantiate (water, new Vector3(-24.46832f, 8.24444f, -124.691f), Quaternion.Euler(35.53076f, -180, -180));
				Instantiate (waterSpray, new Vector3(-24.39687f, 0.5749378f, -122.3403f), Quaternion.Euler(0, 0, 0));
			}
			if (collision.gameObject.name == "LightOff" && lighting == false) {
				lighting = true;
				// Zero intensity on every listed light, together with black ambient light, leaves
				// the area dark.
				for (var i = 0; i < lights.Length; i++) lights[i].light.intensity = 0;
				RenderSettings.ambientLight = new Color(0, 0, 0, 255);
			}
			if (collision.gameObject.name == "DoorClose" && closed == false) {
			}
			if (collision.gameObject.name == "CeilingFall" && ceiling == false) {
				ceiling = true;
				fallingObj.AddComponent("Rigidbody");
			}
		}
	}
	
	void OnTriggerExit(Collider collision) {
		if (collision.gameObject.tag == "switchTrigger") {
		}
	}
}
