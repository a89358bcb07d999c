/*
 * Sets up the second level's checkpoint and turns its water on and off. Start saves or restores
 * the player pose as the first level does, applies the carried heat level, gathers the StupidWater
 * fountains and tells the checkpoint component the level started. Update treats waterOff and
 * waterOn as one-frame requests. Each one stops or restarts every water emitter, sets the cold
 * areas' HeatChange, records the result in state and clears its own flag.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class LevelTwoWater : MonoBehaviour
{
	public GameObject[] waterWalls = new GameObject[7];
	public GameObject[] coldAreas = new GameObject[2];
	public GameObject[] stupidWaterFountains;
	public bool waterOff;
	/// <summary>
	/// Holds 0 while the water runs and 1 after it is shut off. ValveSwitch reads it to pick the
	/// direction of its next turn.
	/// </summary>
	public int state;
	public bool waterOn;
	
	public LevelTwoWater ()
	{
	}

	public virtual void  Start ()
	{
		//checkpoint
		PlayerPrefs.SetString("Level", "Level2A");
		
		// Unlike the first level, this does not reset Fuel here or change openCamera on restore.
		if(PlayerPrefs.GetInt("Died") == 0)
		{		
			PlayerPrefs.SetFloat("PlayerX", GameObject.FindGameObjectWithTag("Player").transform.position.x);
			PlayerPrefs.SetFloat("PlayerY", GameObject.FindGameObjectWithTag("Player").transform.position.y);
			PlayerPrefs.SetFloat("PlayerZ", GameObject.FindGameObjectWithTag("Player").transform.position.z);
			PlayerPrefs.SetFloat("PlayerRotX", Camera.main.transform.eulerAngles.x);
			PlayerPrefs.SetFloat("PlayerRotY", GameObject.FindGameObjectWithTag("Player").transform.eulerAngles.y);
		
			UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("GameController").GetComponent("checkpoint"), "Reset", new Object[0], typeof(MonoBehaviour));
		}
		else
		{ 
			PlayerPrefs.SetInt("Died", 0);
			
			GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"), PlayerPrefs.GetFloat("PlayerY"), PlayerPrefs.GetFloat("PlayerZ"));
			float savedRotY = PlayerPrefs.GetFloat("PlayerRotY");
			Quaternion playerRotation = GameObject.FindGameObjectWithTag("Player").transform.rotation;
			playerRotation = Quaternion.Euler(playerRotation.eulerAngles.x, savedRotY, playerRotation.eulerAngles.z);
			GameObject.FindGameObjectWithTag("Player").transform.rotation = playerRotation;
			
			float savedRotX = PlayerPrefs.GetFloat("PlayerRotX");
			Quaternion cameraRotation = Camera.main.transform.rotation;
			cameraRotation = Quaternion.Euler(savedRotX, cameraRotation.eulerAngles.y, cameraRotation.eulerAngles.z);
			Camera.main.transform.rotation = cameraRotation;
			
		}
		
		// Uses the heat that LevelOneTriggers stored when leaving level one, or 65 if none, and
		// then resets the stored value.
		RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("HeatManagement"), "heatLevel", PlayerPrefs.GetFloat("HeatLevel", 65));
		PlayerPrefs.SetFloat("HeatLevel", 65);
		MonoBehaviour.print(RuntimeServices.op_Addition("Fuel: ", PlayerPrefs.GetInt("Fuel"))); 
		
		// Found once at start, and Update reuses this array.
		stupidWaterFountains = GameObject.FindGameObjectsWithTag("StupidWater");		
		GameObject.FindGameObjectWithTag("WaterLevel").renderer.material.SetFloat("_Opacity", 0.18f);
		
		UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("GameController").GetComponent("checkpoint"), "LevelStart", new Object[0], typeof(MonoBehaviour));

	}

	public virtual void  Update ()
	{
		int i;
		// If both flags are set on the same frame, off runs first and on runs last, so the water
		// ends up running.
		if (waterOff) 
		{
			state = 1;
			
			for (i = 0; i < waterWalls.Length; i++)
				waterWalls[i].particleEmitter.emit = false;
			
			// While the water is off, the cold areas' change is 0.
			for (int x = 0; x < coldAreas.Length; x++)
				RuntimeServices.SetProperty(coldAreas[x].GetComponent("HeatChange"), "change", 0);
			
			for (int j = 0; j < stupidWaterFountains.Length; j++)
				stupidWaterFountains[j].particleEmitter.emit = false;

			waterOff = false;
		}
		
		if (waterOn) 
		{
			state = 0;
			
			for (int x = 0; x < waterWalls.Length; x++)
				waterWalls[x].particleEmitter.emit = true;
			
			// When the water runs again, the cold areas go back to a change of -5.
			for (int x = 0; x < coldAreas.Length; x++)
				RuntimeServices.SetProperty(coldAreas[x].GetComponent("HeatChange"), "change", -5);
			
			for (int j = 0; j < stupidWaterFountains.Length; j++)
				stupidWaterFountains[j].particleEmitter.emit = true;
			
			waterOn = false;
		}
	}
}
