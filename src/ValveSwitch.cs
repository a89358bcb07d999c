/*
 * Turns the level-two water valve when the player uses it. Update casts a ray from the screen
 * centre on E, left mouse or joystick button 2. A hit on Switch01 while the valve is idle toggles
 * LevelTwoWater through its waterOff or waterOn flag and starts an 80-frame turn, which the second
 * half of Update plays out.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ValveSwitch : MonoBehaviour
{
	public GameObject valve;
	public int state;
	public int frames;
	
	public ValveSwitch ()
	{
	}

	public virtual void  Start ()
	{
	}

	public virtual void  Update ()
	{
		if (Input.GetKeyDown("e") || Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.JoystickButton2))
		{
			// Casts the ray through the centre of the screen, so the player must look at the
			// switch. Hits farther than 10 units are ignored.
			Ray ray = Camera.main.ScreenPointToRay(new Vector3((Screen.width / 2), (Screen.height / 2), 0));
			RaycastHit raycastHit;
			raycastHit = default(RaycastHit);
		
			if (Physics.Raycast(ray, out raycastHit, 10f)) 
			{
				if (raycastHit.collider.gameObject.tag == "Switch")
				{
				
					MonoBehaviour.print(raycastHit.collider.gameObject.name);
				
					// A press while the valve still turns is ignored, as SwitchController does.
					if (raycastHit.collider.gameObject.name == "Switch01" && frames == 0) 
					{
						RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("WaterLevel").GetComponent("IcicleStab"), "state",1);
											
						// A LevelTwoWater state of 0 means the water is running, so the turn
						// shuts it off. Any other value turns it back on.
						if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("GameController").GetComponent("LevelTwoWater"), "state"), 0)) 
						{
							state = 1;
					
							// Each frame turns the valve 1 degree, so 80 frames turn it 80 degrees
							// about the world right axis through its own position. It turns one
							// way to shut the water and the other way to reopen it.
							frames = 80;
						
							RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("GameController").GetComponent("LevelTwoWater"), "waterOff", true); 
						
						} 
						else 
						{
							state = 2;
					
							frames = 80;
						
							RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("GameController").GetComponent("LevelTwoWater"), "waterOn", true); 
						} 
					}
			   }
			}
		}
		if (frames > 0) 
		{
			if (state == 0)
			{
			} 
			else 
			{
				if (state == 1)
				{
					valve.transform.RotateAround(valve.transform.position, Vector3.right, 1); //get the object to rotate
				} 
				else 
				{
					if (state == 2)
						valve.transform.RotateAround(valve.transform.position, Vector3.right, -1);
				}
			}
			frames -= 1;
		} 
		else 
		{
			// state returns to 0 only after the turn ends, so a nonzero state marks a turn in
			// progress.
			if (state != 0)
				state = 0;
		}
	}
	
}
