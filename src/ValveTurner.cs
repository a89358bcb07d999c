/*
 * Lets the player turn one of the valves named Valve1, Valve2 and Valve3 by aiming at it, using
 * the hit from the player's RayCaster, and pressing e, clicking or pressing joystick button 2.
 * While turning, the valve rotates one degree a frame about its own up axis. If the cutscene
 * camPos is 0, camera bob, mouse look and player control are switched off, and after 40 frames the
 * lighter is lowered. When the counter, 120 by default, reaches 80, the valve stops, sets onOff
 * and raises WaterLevel.lower.
 */
using UnityEngine;

[System.Serializable]
public class ValveTurner : MonoBehaviour
{
	public bool isEnabled;
	
	public bool isFlowing;
	
	public int valveRotationCounter;
	
	public GameObject[] waterSprays;
	public bool controlsWaterLevel;
	public GameObject levelManager;
	
	public GameObject lighter;
	public GameObject player;
	
	private int controlInt;
	
	private RaycastHit hit;
	
	private bool isValveRotating;
	
	private bool started;
	
	public bool usedOnce;
	
	// Set once the valve's turn has finished; checkpoint saves and restores it.
	public bool onOff;
	
	public ValveTurner ()
	{
		isEnabled = true;
		isFlowing = true;
		valveRotationCounter = 120;
	}
	
	private bool valve1;
	private bool valve2;
	private bool valve3;
	
	private int counterHandle;
	
	public virtual void Start ()
	{
		counterHandle = valveRotationCounter;
		// Stops the player from colliding with the valve's collider.
		Physics.IgnoreCollision (collider, GameObject.FindGameObjectWithTag ("Player").collider);
		lighter = GameObject.FindGameObjectWithTag ("Lighter");
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	public virtual void Update ()
	{
		hit = ((RayCaster)GameObject.FindGameObjectWithTag ("Player").GetComponent ("RayCaster")).hit;
		    // The valve flags are per instance, so only the flag matching this object's name
		    // matters. Once it is set, the valve ignores input and stops turning.
		    if ((gameObject.name == "Valve1" && !valve1 ||
		    gameObject.name == "Valve2" && !valve2 ||
		    gameObject.name == "Valve3" && !valve3))
		    {
				if (isValveRotating)
				{
				    counterHandle--;
					if (((EndOfLevelCutscene)player.GetComponent ("EndOfLevelCutscene")).camPos == 0)
					{
				 		Camera.main.GetComponent<CameraBob>().enabled = false;
						player.GetComponent<MouseLook>().enabled = false;
						Camera.main.GetComponent<MouseLook>().enabled = false;
		    			((CharacterMotor)player.gameObject.GetComponent("CharacterMotor")).canControl = false;
					    // The lighter is lowered only when it is striking or idle, and only from
					    // the counter's end point.
					    if (counterHandle <= 80)
				    		if (lighter.animation.IsPlaying ("LighterStrike") || lighter.animation.IsPlaying ("LighterIdle"))
				    			lighter.animation.CrossFade ("LighterDown");
				    }
				    transform.RotateAround (transform.position, transform.up, -1);
				    if (counterHandle <= 80)
				    {
				    
				    	if (gameObject.name == "Valve1")
				    		valve1 = true;
				    	if (gameObject.name == "Valve2")
				    		valve2 = true;
				    	if (gameObject.name == "Valve3")
				    		valve3 = true;
				    	
								audio.Stop ();
								isValveRotating = false;
								onOff = true;
								((WaterLevel)levelManager.GetComponent ("WaterLevel")).lower = true;
				}
			}
			
			// The aimed collider is matched by name, not by reference.
			if (hit.collider != null && hit.collider.name == collider.name)
			    	if (Input.GetKeyDown (KeyCode.E) || Input.GetMouseButtonDown (0)  || Input.GetKeyDown (KeyCode.JoystickButton2))
			    		if (!started)
			    		{
							started = true;
							counterHandle = valveRotationCounter;
							isValveRotating = true;
							audio.Play ();
							 controlInt = 1; 
						}
		    }
	}
	
}
