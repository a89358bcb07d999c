/*
 * Records or restores the third level's checkpoint in PlayerPrefs when the level loads. When Died
 * is 0, which the previous level's exit sets, it saves the player's position, body yaw and camera
 * pitch and calls the checkpoint Reset. Otherwise it clears Died and moves the player and camera
 * back to the saved values. Either way the heat level is read from HeatLevel, or 65 when that key
 * is absent, before checkpoint LevelStart is called.
 */
using UnityEngine;

[System.Serializable]
public class Level3Manager : MonoBehaviour {
	

	// Use this for initialization
	public void Start () {
		PlayerPrefs.SetString("Level","Level3Real");
		if (PlayerPrefs.GetInt("Died") == 0) {
			PlayerPrefs.SetFloat("PlayerX", GameObject.FindGameObjectWithTag("Player").transform.position.x);
			PlayerPrefs.SetFloat("PlayerY", GameObject.FindGameObjectWithTag("Player").transform.position.y);
			PlayerPrefs.SetFloat("PlayerZ", GameObject.FindGameObjectWithTag("Player").transform.position.z);
			PlayerPrefs.SetFloat("PlayerRotX", Camera.main.transform.eulerAngles.x);
			PlayerPrefs.SetFloat("PlayerRotY", GameObject.FindGameObjectWithTag("Player").transform.eulerAngles.y);
			GameObject.FindGameObjectWithTag("GameController").GetComponent<checkpoint>().Reset();
		}
		else {
			PlayerPrefs.SetInt("Died", 0);
			GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"),PlayerPrefs.GetFloat("PlayerY"),PlayerPrefs.GetFloat("PlayerZ"));
			float savedRotY = PlayerPrefs.GetFloat("PlayerRotY");
			Quaternion playerRotation = GameObject.FindGameObjectWithTag("Player").transform.rotation;
			// Only the yaw is replaced; pitch and roll stay.
			playerRotation = Quaternion.Euler(playerRotation.eulerAngles.x, savedRotY, playerRotation.eulerAngles.z);
			GameObject.FindGameObjectWithTag("Player").transform.rotation = playerRotation;
			float savedRotX = PlayerPrefs.GetFloat("PlayerRotX");
			Quaternion cameraRotation = Camera.main.transform.rotation;
			cameraRotation = Quaternion.Euler(savedRotX, cameraRotation.eulerAngles.y, cameraRotation.eulerAngles.z);
			Camera.main.transform.rotation = cameraRotation;
		}
		GameObject.FindGameObjectWithTag("Player").GetComponent<HeatManagement>().heatLevel = PlayerPrefs.GetFloat("HeatLevel", 65);
		// Writing 65 back means the carried-over heat applies only to this first load; a later
		// reload, such as after a death, starts from 65.
		PlayerPrefs.SetFloat("HeatLevel", 65);
		
		print ("Fuel: " + PlayerPrefs.GetInt("Fuel"));
		GameObject.FindGameObjectWithTag("GameController").GetComponent<checkpoint>().LevelStart();
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
