using UnityEngine;

public class SpikesOnEnter : MonoBehaviour {

	public GameObject[] spikes;
	
	void Start () {
	
	}
		
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter () {
		// Every element needs an IcicleStab component.
		for (var i = 0; i < spikes.Length; i++) { // Loops through each spike in the spikes array
			((IcicleStab)spikes[i].GetComponent("IcicleStab")).state = 1; // Spike goes from rest to stab state for each icicle up to the number specified in the editor
			// Adding the collider here keeps the spikes from blocking the player before they stab.
			spikes[i].AddComponent(typeof(MeshCollider)); // We only add a collider after the spikes are triggered
		}
		// Destroying the trap makes it fire only once.
		Destroy(gameObject); // Trigger trap is destroyed after use
	}
}
