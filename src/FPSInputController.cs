using UnityEngine;

[System.Serializable]
[AddComponentMenu("Character/FPS Input Controller")]
[RequireComponent(typeof(CharacterMotor))]
public class FPSInputController : MonoBehaviour {

	CharacterMotor motor ;
	
	public void Awake() {
		motor = ( CharacterMotor ) GetComponent ( typeof ( CharacterMotor ) ) ;
	}
	
	public void Update() {
		// Get the input vector from kayboard or analog stick
		Vector3 directionVector = new Vector3 ( 
			Input . GetAxis ( "Horizontal" ) , 
			0, 
			Input . GetAxis ( "Vertical" ) 
			) ;
		
		// Skipping zero input avoids dividing by a zero length below.
		if ( directionVector != Vector3.zero ) { 
		// Get the length of the directon vector and then normalize it
		float directionLength = directionVector . magnitude ;
		// E.g. half stick (length 0.5) ends at 0.25; full diagonal (1,0,1) has length 1.41, capped
		// to 1.
		directionVector = directionVector / directionLength ;
		
		// Make sure the length is no bigger than 1
		directionLength = Mathf . Min ( 1 , directionLength ) ;
		
		// Make the input vector more sensitive towards the extremes and less sensitive in the middle
		// This makes it easier to control slow speeds when using analog sticks
		directionLength = directionLength * directionLength ;
		
		// Multiply the normalized direction vector by the modified length
		directionVector = directionVector * directionLength ;
		}
		
		// Apply the direction to the CharacterMotor
		motor.inputMoveDirection = transform.rotation * directionVector ;
		// True on every frame the button is held, not only when pressed.
		motor.inputJump = Input . GetButton ( "Jump" ) ;
	}
}
