using UnityEngine;

public class Teleport : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter (Collider c) {			//the code for teleporting number 4.
		// The death flag and heat are stored before loading so the next level can read them.
		PlayerPrefs.SetInt("Died", 0);
		
		// Heat is read from a HeatManagement component on this trigger's own object.
		PlayerPrefs.SetFloat("HeatLevel", ((HeatManagement)this.gameObject.GetComponent("HeatManagement")).heatLevel);
		Application.LoadLevel("Level4RealNoSeriouslyThisOneIsIt");
	}
}
