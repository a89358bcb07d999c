using UnityEngine;

public class PrototypeEnd : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Entering this trigger has no effect.
	/// </summary>
	void OnTriggerEnter () {
		
	}
}
