using UnityEngine;

[System.Serializable]
public class WhiteFadeTrigger : MonoBehaviour {

	public  Texture whiteLayer; //White layer that  fades in on start

	/// <summary>
	/// Starts fully white so the scene fades in from white.
	/// </summary>
	private float whiteAlpha =1;

	private bool endOfLevel;


	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		if (whiteAlpha > 0 && endOfLevel == false) { //Fade the white in
			whiteAlpha -=0.02f;
		}

	}

	public void OnTriggerEnter(Collider hit) {
		// Sets the state property through Boo's runtime, since the manager is looked up by name
		// and not by type.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("GameController").GetComponent("CreditsScreen"), "state", 1);
	}

	public void OnGUI () {
		
		//White Layer
		GUI.color = new Color(1,1,1,whiteAlpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), whiteLayer);
	}
}
