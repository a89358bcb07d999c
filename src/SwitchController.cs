/*
 * Casts a ray from the screen centre, up to 10 units, when the player presses e, clicks, presses
 * joystick button 2, or newly pushes the "3rd" axis below 0. Switch02 toggles door three on the
 * LevelOneDoors of the GameController. Switch01 runs a valve cycle in state. From state 0 the
 * valve turns for 80 frames, then door two toggles and the state becomes 3. A press in state 3
 * toggles door two at once, waits 90 frames, then turns the valve back for 80 frames and returns
 * to 0.
 */
using UnityEngine;

[System.Serializable]
public class SwitchController : MonoBehaviour
{
	public GameObject leverOne;
	
	public bool leverOneOn;
	public int moving;
	
	public int state;
	public int frames;
	
	public GameObject valve;
	
	// Set while the "3rd" axis is pressed, so holding it counts as one press.
	private bool axisHeld;
	
	public SwitchController ()
	{
		leverOneOn = true;
	}
	
	public virtual void Start ()
	{
		
	}
	
	public virtual void Update ()
	{
	    // && binds tighter than ||, so axisHeld filters only the axis test. The other inputs fire
	    // on their own down events.
	    if (Input.GetKeyDown ("e") || Input.GetMouseButtonDown (0)  || Input.GetKeyDown (KeyCode.JoystickButton2) || Input.GetAxis ("3rd") < 0 && !axisHeld)
	    {
			Ray ray = Camera.main.ScreenPointToRay (new Vector3 (Screen.width/2, Screen.height/2, 0));
			RaycastHit hit = new RaycastHit ();
			if (Physics.Raycast (ray, out hit, 10))
			{
			    if (hit.collider.gameObject.tag == "Switch")
			    {
				    if (hit.collider.gameObject.name == "Switch01")
				    {
					    // Presses during states 1, 2 and 4 fall through, so a cycle can't be
					    // restarted while running.
					    if (state == 0)
					    {
						    state = 1;
						    frames = 80;
						}
					    else if (state == 3)
					    {
						    state = 2;
						    frames = 90;
						    ((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).opening = 2;
						    ((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).doorTwoOpen = !((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).doorTwoOpen;
						}
				    }
				    else if (hit.collider.gameObject.name == "Switch02")
				    {
				    	((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).opening = 3;
						((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).doorThreeOpen = !((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).doorThreeOpen;
					}
			    }
		    }
	    }
	    // Updated after the press check, so the next frame compares against this frame's axis.
	    axisHeld = Input.GetAxis ("3rd") < 0;
	    if (frames > 0)
	    {
	        switch (state)
	        {
	        
		        case 0:
			        break;
			        
		        case 1:
			        // One degree a frame about world x through the valve. Over 80 frames that is
			        // 80 degrees, which state 4 undoes.
			        valve.transform.RotateAround (valve.transform.position, Vector3.right * 1, 1);
			        break;
			        
			    // States 2 and 3 only count frames down, and state 3 keeps frames at 0, so it
			    // waits for a press.
			    case 2:
			        break;
			        
			    case 3:
			        break;
			        
			    case 4:
					valve.transform.RotateAround (valve.transform.position, Vector3.right * 1, -1);
			        break;
			}
	        frames--;
	    }
	    else
	    {
		    // frames reaching 0 ends a phase. State 3 has no branch here, so it stays until the
		    // next Switch01 press.
		    if (state == 1)
		    {
		        ((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).opening = 2;
                ((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).doorTwoOpen = !((LevelOneDoors)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("LevelOneDoors")).doorTwoOpen;
		        state = 3;
		    }
		    else if (state == 2)
		    {
		        frames = 80;
		        state = 4;
		    }
		    else if (state == 4)
		        state = 0;
	    }
	}
}
