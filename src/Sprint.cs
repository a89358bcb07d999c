using UnityEngine;
 
public class Sprint : MonoBehaviour {

	//Set speeds
	public float walkSpeed = 7;
	public float crchSpeed = 3;
	public float runSpeed = 15;
	public GameObject mainCam; 
	
	CharacterMotor chMotor;
	Transform tr;
	float dist;
	float fov = 60.0f;
	
	float recoverLevel;
	bool canSprint = true;
	
	public float stamina = 40;
	public float maxStamina = 40;
	
	void Start () {
		chMotor = GetComponent (typeof (CharacterMotor)) as CharacterMotor;
		tr = transform; //storage for quick access instead of typing "transform"
		CharacterController cc = GetComponent (typeof (CharacterController)) as CharacterController;
		dist = cc.height/2; //get a distance to ground
		
		// Once sprint is locked, it unlocks at a quarter of max stamina: 40 / 4 = 10.
		recoverLevel = maxStamina/4; //to chenged from "run" to "walk" status
	}
	
	void Update () {
 			
		// Speed stays 1, so the height scale always eases back toward 1.
		float speed = 1.0f; //Every frame is reset
		float moveSpeed = walkSpeed; //By default move speed is equal to walk speed 
		//if Shift pressed, run
		if(canSprint)
		{
			if((Input.GetKey("left shift") || Input.GetKey("right shift") || Input.GetAxis("3rd") < -0.19f) && stamina > 0)
			{
				// Stamina drains 0.1 per frame: a full 40 lasts 400 frames, about 6.7 s at 60 fps.
				stamina -= 0.1f;
				moveSpeed = runSpeed; 
				// The field of view widens 1 degree per frame while sprinting, up to 65.
				if(fov < 65)
				fov += 1;
			}
			else
			{
				// An empty bar locks sprint until stamina recovers to recoverLevel, at 0.1 per
				// frame: 100 frames from 0 to 10. The view narrows back to 60 whether or not the
				// bar is full.
				if(stamina <= 0)
				canSprint = false;
				else if(stamina < maxStamina)
				{
					stamina += 0.2f;
				}
				if(fov > 60)
				fov -= 1;
			}
		}
		else if(!canSprint && stamina < recoverLevel)
		{
			stamina += 0.1f;
			if(fov > 60)
				fov -= 1;
		}
		else if(!canSprint && stamina >= recoverLevel)
			canSprint = true;
		
		Camera.main.fieldOfView = fov;
		chMotor.movement.maxForwardSpeed = moveSpeed;
 
	    //Interpolation smooth height changing
		float oldScale = tr.localScale.y;
		Vector3 scale = tr.localScale;
		scale.y = Mathf.Lerp(tr.localScale.y, speed, 5 * Time.deltaTime);
		tr.localScale = scale;
		
		//Compensation character position  
		Vector3 position = tr.position;
		// Shifting by dist times the scale change keeps the feet on the ground; a height of 2
		// gives dist 1.
		position.y += dist * (tr.localScale.y - oldScale);
		tr.position = position;
	}

}
