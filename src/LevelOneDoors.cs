/*
 * Sets up the first level's checkpoint and moves its doors. Start either saves the player's spawn
 * pose to PlayerPrefs or restores it after a death, applies the carried heat level, collects each
 * door controller's Event_DoorControl and then tells the checkpoint component the level started.
 * Update reads opening as a command code. A value of 1 slams the first door once it is no longer
 * closed, while 2 and 3 swing doorTwo or doorThree toward what their flags ask for. A finished
 * move sets opening back to 0.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class LevelOneDoors : MonoBehaviour
{
	public int opening;
	public GameObject[] doorControlArray;
	/// <summary>
	/// Has the same length and order as doorControlArray; Update uses only index 0.
	/// </summary>
	private Component[] eventComponentArray;
	public GameObject doorTwo;
	public GameObject doorThree;
	// Set by SwitchController: the door opens while its flag is true and closes while it is false.
	public bool doorTwoOpen;
	public bool doorThreeOpen;
	public AudioClip creaky;
	private bool oneSound = true;
	
	public LevelOneDoors ()
	{
		oneSound = true;
	}

	public virtual void  Start ()
	{
		// Sized here so that the loop near the end of Start can fill it.
		eventComponentArray = (new Component[doorControlArray.Length]);
		
		//checkpoint
		PlayerPrefs.SetString("Level", "Level1Real");
		
		// GetInt returns 0 when the key is absent, so a first run also takes this saving branch.
		if(PlayerPrefs.GetInt("Died") == 0)
		{
			PlayerPrefs.SetInt("Fuel", 1);
			PlayerPrefs.SetFloat("PlayerX", GameObject.FindGameObjectWithTag("Player").transform.position.x);
			PlayerPrefs.SetFloat("PlayerY", GameObject.FindGameObjectWithTag("Player").transform.position.y);
			PlayerPrefs.SetFloat("PlayerZ", GameObject.FindGameObjectWithTag("Player").transform.position.z);
			// Stores the camera's pitch and the player's yaw as Euler angles. The restore branch
			// turns them back.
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
			// Only the saved yaw is applied; the player's current pitch and roll stay as they are.
			playerRotation = Quaternion.Euler(playerRotation.eulerAngles.x, savedRotY, playerRotation.eulerAngles.z);
			GameObject.FindGameObjectWithTag("Player").transform.rotation = playerRotation;
			
			float savedRotX = PlayerPrefs.GetFloat("PlayerRotX");
			Quaternion cameraRotation = Camera.main.transform.rotation;
			cameraRotation = Quaternion.Euler(savedRotX, cameraRotation.eulerAngles.y, cameraRotation.eulerAngles.z);
			Camera.main.transform.rotation = cameraRotation;
			
			RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("openCamera"), "count", 1349);
		}
		
		// The stored heat, or 65 if none is stored, is applied. The stored value is then reset to
		// 65, so a carried value reaches only this one start.
		RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("HeatManagement"), "heatLevel", PlayerPrefs.GetFloat("HeatLevel", 65));
		PlayerPrefs.SetFloat("HeatLevel", 65);
		MonoBehaviour.print(RuntimeServices.op_Addition("Fuel: ", PlayerPrefs.GetInt("Fuel")));	
		
		
		for (int i = 0; i < eventComponentArray.Length; i++)
		{
			eventComponentArray[i] = (Event_DoorControl)(doorControlArray[i].GetComponent(typeof(Event_DoorControl)));
		}
		
		//checkpoint
		UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("GameController").GetComponent("checkpoint"), "LevelStart", new Object[0], typeof(MonoBehaviour));
	}


	public virtual void  Update ()
	{
		if (opening > 0) 
		{	
			if (opening == 1) 
			{
				// Checked every frame while opening is 1. Clearing opening before calling SlamDoor
				// makes the call happen once.
				if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(eventComponentArray[0], "isClosed"))) 
				{
					opening = 0;
					UnityRuntimeServices.Invoke(eventComponentArray[0], "SlamDoor", new Object[0], typeof(MonoBehaviour));
				}
			}
			else
			{
				if (opening == 2) 
				{
					// The else binds to the inner if, so opening clears only when the door is
					// meant to open and has reached the limit. The limit is on the quaternion's y
					// component, not on an angle. For a pure yaw, y = sin(angle/2), so 0.7 is
					// about 89 degrees, reached in about 70 steps of 0.01 from 0.
					if (doorTwoOpen) if (doorTwo.transform.rotation.y < 0.7f) {
						float openedY = (doorTwo.transform.rotation.y + 0.01f);
						Quaternion openRotation = doorTwo.transform.rotation;
						openRotation.y = openedY;
						doorTwo.transform.rotation = openRotation;
					} else {
						opening = 0;
					}
					
					if (!doorTwoOpen) if (doorTwo.transform.rotation.y > 0) {
						float closedY = (doorTwo.transform.rotation.y - 0.01f);
						Quaternion closeRotation = doorTwo.transform.rotation;
						closeRotation.y = closedY;
						doorTwo.transform.rotation = closeRotation;
						// Door two plays the clip only while closing, once for every frame it
						// moves.
						doorTwo.audio.PlayOneShot (creaky);
					} else {
						opening = 0;
					}
		
				} 
				else 
				{
					if (opening == 3) 
					{
						if (doorThreeOpen) if (doorThree.transform.rotation.y < 0.7f) {
							float openedY = (doorThree.transform.rotation.y + 0.01f);
							Quaternion openRotation = doorThree.transform.rotation;
							openRotation.y = openedY;
							doorThree.transform.rotation = openRotation;
							// Door three plays the clip on every frame it moves, in either
							// direction.
							doorThree.audio.PlayOneShot (creaky);
							
						} else {
							opening = 0;
						}
						if (!doorThreeOpen) if (doorThree.transform.rotation.y > 0) {
							float closedY = (doorThree.transform.rotation.y - 0.01f);
							Quaternion closeRotation = doorThree.transform.rotation;
							closeRotation.y = closedY;
							doorThree.transform.rotation = closeRotation;
							doorThree.audio.PlayOneShot (creaky);
						} else {
							opening = 0;
						}
					}
				}	
			}
		}
	}
}
