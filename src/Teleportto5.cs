using UnityEngine;

public class Teleportto5 : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider c) {
		// The death flag and heat are stored before loading "Level 5".
		PlayerPrefs.SetInt("Died", 0);
		
		// Requires a HeatManagement component on this same object.
		PlayerPrefs.SetFloat("HeatLevel", ((HeatManagement)this.gameObject.GetComponent("HeatManagement")).heatLevel);
		Application.LoadLevel("Level 5");
	}
}
