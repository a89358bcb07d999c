/*
 * Lets the player pick up this rigidbody by pressing use while the RayCaster on the Player object
 * is aimed at it, carry it at a point in front of the main camera, and drop it on a later press.
 * Update only records the press, and FixedUpdate acts on it by toggling between picked up and
 * dropped. While the object is held, FixedUpdate steers the body toward the carry point with a
 * clamped force based on velocity error. The RayCaster's holdingBox flag is shared state: any
 * MoveableObject refuses a pickup while it is set. A child trigger box built in Start blocks
 * dropping while the player overlaps it.
 */
using System.Collections;

[System.Serializable]
public class MoveableObject : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// True while the object is held and the player is not inside the trigger box, and a drop press
	/// is obeyed only when it is true. A pickup sets it, OnTriggerEnter clears it, and
	/// OnTriggerExit sets it again if the object is still held.
	/// </summary>
	public  System.Boolean   canBeSetDown                            =  false                                      ;                    
	private  System.Object   fracTime                                                                              ;                    
	private  UnityEngine.Matrix4x4   m                                                                            ;    
	/// <summary>
	/// World-space carry point, recomputed on each physics step while the object is held and set to
	/// zero by both drop paths.
	/// </summary>
	private  UnityEngine.Vector3   p                                                                               ;    
	private  System.Object   dist                                                                                  ;                    
	private  System.Object   tgtVel                                                                                ;                    
	private  System.Object   error                                                                                 ;                    
	private  System.Object   force                                                                                 ;                    
	/// <summary>
	/// Target speed per unit of distance, so an offset of 2 units gives a target speed of 20 before
	/// the maxVel clamp.
	/// </summary>
	public  System.Single   toVel                                     =  10                                        ;                    
	/// <summary>
	/// Cap on the target speed, whatever the distance.
	/// </summary>
	public  System.Single   maxVel                                    =  20                                        ;                    
	/// <summary>
	/// Cap on the force applied on each physics step.
	/// </summary>
	public  System.Single   maxForce                                  =  100                                       ;                    
	/// <summary>
	/// Force per unit of speed error. At 100, a speed error of 1 already reaches the default
	/// maxForce of 100.
	/// </summary>
	public  System.Single   gain                                      =  100                                       ;                    
	private  UnityEngine.Vector3   direction                                                                       ;    
	private  UnityEngine.Vector3   targetPos                                                                       ;    
	private  System.Object   startTime                                                                            ;                    
	/// <summary>
	/// Held as Object, so its hit and holdingBox members are looked up by name at run time.
	/// Renaming them on RayCaster fails only when this code runs, not at compile time.
	/// </summary>
	private  System.Object   rayCaster                                                                            ;                    
	private  System.Object   defaultCullingLayer                                                                  ;                    
	/// <summary>
	/// True between a pickup and a drop. FixedUpdate pulls the body toward the carry point only
	/// while it is set.
	/// </summary>
	public  System.Boolean   isPickedUp                               =  false                                      ;                    
	private  UnityEngine.GameObject   playerController                                                             ;    
	public  UnityEngine.GameObject   lighter                                                                       ;    
	// A use press seen in Update, kept for the next physics step.
	private  System.Boolean   usePressed                                                                           ;                    
	public   virtual   void   Start ()    
	{
		canBeSetDown                                                  =  false                                      ;                    
		isPickedUp                                                    =  false                                      ;                    
		defaultCullingLayer                                           =  gameObject.layer                           ;                    
		// Start needs objects tagged Player (carrying a RayCaster) and Lighter to exist.
		// FindGameObjectWithTag returns null when no object has the tag, and the lines that use
		// the result then throw.
		playerController                                              =  UnityEngine.GameObject.FindGameObjectWithTag ( "Player" ) ;    
		rayCaster                                                     =  playerController.GetComponent ( typeof(RayCaster) ) ;        
		lighter                                                       =  UnityEngine.GameObject.FindGameObjectWithTag ( "Lighter" ) ;    
		// Takes the screen centre on the near clip plane in world space, then moves it 5 units
		// along world negative z.
		targetPos                                                     =  UnityEngine.Camera.main.ScreenToWorldPoint ( new UnityEngine.Vector3((UnityEngine.Screen.width / 2),(UnityEngine.Screen.height / 2),UnityEngine.Camera.main.nearClipPlane) ) ;    
		targetPos.z                                                  -=  5                                          ;    
		rigidbody.interpolation                                       =  UnityEngine.RigidbodyInterpolation.None    ;    
		// Moves the center of mass 2 units down the local y axis from the pivot.
		rigidbody.centerOfMass                                        =  new UnityEngine.Vector3(0,-(2),0)          ;    
		UnityEngine.GameObject   triggerBox                           =  new UnityEngine.GameObject ( gameObject.name + "PlayerTrigger" ) ;    
		triggerBox.transform.position                                 =  this.transform.position ;                    
		triggerBox.transform.rotation                                 =  UnityEngine.Quaternion.Euler(this.transform.eulerAngles) ;                    
		// Parenting makes the trigger follow the object as it is carried.
		triggerBox.transform.parent                                   =  this.transform ;                    
		triggerBox.AddComponent ( typeof(UnityEngine.BoxCollider) ) ;    
		triggerBox.collider.isTrigger                                 =  true                                       ;                    
		// Each axis of the new collider's size is multiplied by this object's local scale on that
		// axis, one axis at a time. For a starting size of 1 on each axis and a localScale of
		// (2,1,3), the result is (2,1,3).
		float   xScale                                                =  ( ( triggerBox.collider as UnityEngine.BoxCollider ).size.x ) * ( transform.localScale.x ) ;    
		UnityEngine.Vector3   xSize                                   =  ( triggerBox.collider as UnityEngine.BoxCollider ).size ;    
		xSize.x                                                       =  xScale ;    
		( triggerBox.collider as UnityEngine.BoxCollider ).size       =  xSize ;    
		float   yScale                                                =  ( ( triggerBox.collider as UnityEngine.BoxCollider ).size.y ) * ( transform.localScale.y ) ;    
		UnityEngine.Vector3   ySize                                   =  ( triggerBox.collider as UnityEngine.BoxCollider ).size ;    
		ySize.y                                                       =  yScale ;    
		( triggerBox.collider as UnityEngine.BoxCollider ).size       =  ySize ;    
		float   zScale                                                =  ( ( triggerBox.collider as UnityEngine.BoxCollider ).size.z ) * ( transform.localScale.z ) ;    
		UnityEngine.Vector3   zSize                                   =  ( triggerBox.collider as UnityEngine.BoxCollider ).size ;    
		zSize.z                                                       =  zScale ;    
		( triggerBox.collider as UnityEngine.BoxCollider ).size       =  zSize ;    
		triggerBox.layer                                              =  2                                          ;                    
	}
	/// <summary>
	/// Handles a recorded press first. Then, if the object is held, it either drops it when the
	/// carry point is too far away or steers toward that point.
	/// </summary>
	public   virtual   void   FixedUpdate ()    
	{
		// Update records the press, so each one is handled by exactly one physics step whatever
		// the frame rate.
		if ( usePressed )    
		{
			// A pickup needs all of these: the RayCaster's hit collider is this object's collider,
			// nothing is held, and this object is neither held nor able to be set down. A press
			// while the object is held fails this test through isPickedUp and falls to the drop
			// branch.
			if ( !Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( UnityScript.Lang.UnityRuntimeServices.GetProperty ( UnityScript.Lang.UnityRuntimeServices.GetProperty ( rayCaster, "hit" ), "collider" ), null ) && Boo.Lang.Runtime.RuntimeServices.EqualityOperator ( UnityScript.Lang.UnityRuntimeServices.GetProperty ( UnityScript.Lang.UnityRuntimeServices.GetProperty ( rayCaster, "hit" ), "collider" ), gameObject.collider ) && !Boo.Lang.Runtime.RuntimeServices.ToBool ( UnityScript.Lang.UnityRuntimeServices.GetProperty ( rayCaster, "holdingBox" ) ) && !canBeSetDown && !isPickedUp )    
			{
				// Setting holdingBox blocks every other MoveableObject's pickup test for as long
				// as this one is held.
				Boo.Lang.Runtime.RuntimeServices.SetProperty ( rayCaster, "holdingBox", true ) ;                    
				// The lighter is lowered only if it is in its strike or idle animation.
				if ( lighter.animation.IsPlaying ( "LighterStrike" ) || lighter.animation.IsPlaying ( "LighterIdle" ) )    
					lighter.animation.CrossFade ( "LighterDown" ) ;        
				canBeSetDown                                          =  true                                       ;                    
				isPickedUp                                            =  true                                       ;                    
				// Collisions with the player's collider are ignored while the object is carried
				// and restored by both drop paths.
				UnityEngine.Physics.IgnoreCollision ( this.collider, UnityEngine.GameObject.FindGameObjectWithTag ( "Player" ).collider ) ;    
				// With rotation frozen, gravity off and velocity starting at zero, only the
				// steering force moves the body.
				rigidbody.freezeRotation                              =  true                                       ;                    
				rigidbody.useGravity                                  =  false                                      ;                    
				rigidbody.velocity                                    =  UnityEngine.Vector3.zero                   ;                    
			}
			else    
			{
				if ( usePressed )    
				{
					// A drop needs holdingBox, isPickedUp and canBeSetDown. Because canBeSetDown
					// is false while the player is inside the trigger box, presses made there are
					// ignored and the object stays held.
					if ( Boo.Lang.Runtime.RuntimeServices.ToBool ( UnityScript.Lang.UnityRuntimeServices.GetProperty ( rayCaster, "holdingBox" ) ) && canBeSetDown && isPickedUp )    
					{
						// The drop undoes the pickup: it zeroes the velocity, makes the collider
						// solid, releases holdingBox, turns rotation and gravity back on and
						// restores player collisions.
						rigidbody.velocity                                =  UnityEngine.Vector3.zero                   ;                    
						collider.isTrigger                                =  false                                      ;                    
						UnityEngine.Debug.Log ( "dropping" ) ;                    
						canBeSetDown                                      =  false                                      ;                    
						isPickedUp                                        =  false                                      ;                    
						Boo.Lang.Runtime.RuntimeServices.SetProperty ( rayCaster, "holdingBox", false ) ;    
						rigidbody.freezeRotation                          =  false                                      ;                    
						rigidbody.useGravity                              =  true                                       ;                    
						UnityEngine.Physics.IgnoreCollision ( this.collider, UnityEngine.GameObject.FindGameObjectWithTag ( "Player" ).collider ,false) ;    
						p                                                 =  UnityEngine.Vector3.zero                   ;                    
					}
				}
			}
		}
		// Cleared after every step, so a press that matches neither the pickup nor the drop test
		// is discarded rather than retried.
		usePressed                                                        =  false                                      ;                    
		if ( isPickedUp )    
		{
			m                                                         =  UnityEngine.Camera.main.cameraToWorldMatrix ;    
			// Camera space looks down negative z, so (0,-0.5,-4) is 4 units in front of the main
			// camera and half a unit below its centre.
			p                                                         =  m.MultiplyPoint ( new UnityEngine.Vector3(0,-0.5f,-(4)) ) ;    
			direction                                                 =  p - this.transform.position                ;    
			// Beyond 8 units the object is dropped with the same steps as a press, for example
			// when the player moves away faster than the clamped force can follow.
			if ( direction.magnitude > 8 )    
			{
				rigidbody.velocity                                    =  UnityEngine.Vector3.zero                   ;                    
				collider.isTrigger                                    =  false                                      ;                    
				UnityEngine.Debug.Log ( "dropping" ) ;                    
				canBeSetDown                                          =  false                                      ;                    
				isPickedUp                                            =  false                                      ;                    
				Boo.Lang.Runtime.RuntimeServices.SetProperty ( rayCaster, "holdingBox", false ) ;    
				rigidbody.freezeRotation                              =  false                                      ;                    
				rigidbody.useGravity                                  =  true                                       ;                    
				UnityEngine.Physics.IgnoreCollision ( this.collider, UnityEngine.GameObject.FindGameObjectWithTag ( "Player" ).collider ,false) ;    
				p                                                     =  UnityEngine.Vector3.zero                   ;                    
			}
			else    
			{
				// Within 0.05 units the velocity is zeroed instead of adding force, which holds
				// the body still at the carry point.
				if ( direction.magnitude >= 0.05f )    
				{
					dist                                              =  direction                                  ;                    
					// Target velocity is toVel times the offset, capped at maxVel: 1 unit away
					// gives 10, and 3 units gives 30, clamped to 20. The operands are Objects, so
					// the multiply and subtraction go through Boo runtime operator lookup and
					// return boxed Vector3s.
					tgtVel                                            =  UnityEngine.Vector3.ClampMagnitude ( (UnityEngine.Vector3) ( Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ( "op_Multiply", toVel, dist ) ), maxVel ) ;    
					error                                             =  Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ( "op_Subtraction", tgtVel, rigidbody.velocity ) ;    
					// Force is gain times the velocity error, capped at maxForce. At rest 1 unit
					// away, the error is 10, and 100 × 10 = 1000 is clamped to 100.
					force                                             =  UnityEngine.Vector3.ClampMagnitude ( (UnityEngine.Vector3) ( Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator ( "op_Multiply", gain, error ) ), maxForce ) ;    
					rigidbody.AddForce ( (UnityEngine.Vector3) ( force ) ) ;    
				}
				else    
					rigidbody.velocity                                =  UnityEngine.Vector3.zero                   ;                    
			}
		}
	}
	/// <summary>
	/// Runs as a coroutine and waits for the next physics step before acting. The player entering
	/// blocks setting the object down, and the audio plays only if a use input also went down in
	/// the frame the check runs.
	/// </summary>
	public   virtual   IEnumerator   OnTriggerEnter ( UnityEngine.Collider other )    
	{
		yield return new UnityEngine.WaitForFixedUpdate (  ) ;        
		if ( other.tag  ==  "Player" )    
		{
			canBeSetDown                                              =  false                                      ;                    
			if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton2 ) || UnityEngine.Input.GetKeyDown ( "e" ) || UnityEngine.Input.GetMouseButtonDown ( 0 ) )    
				this.audio.Play () ;                    
		}
	}
	/// <summary>
	/// After a physics step, the player leaving allows a drop again, but only while the object is
	/// held. A resting object never has canBeSetDown set here.
	/// </summary>
	public   virtual   IEnumerator   OnTriggerExit ( UnityEngine.Collider other )    
	{
		yield return new UnityEngine.WaitForFixedUpdate (  ) ;        
		if ( other.tag  ==  "Player" && isPickedUp )    
			canBeSetDown                                              =  true                                       ;                    
	}
	/// <summary>
	/// Input is read here because GetKeyDown and GetMouseButtonDown are true only in the frame of
	/// the press, and FixedUpdate may not run in that frame. The inputs are joystick button 2, the
	/// E key and the left mouse button.
	/// </summary>
	public   virtual   void   Update ()    
	{
		if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton2 ) || UnityEngine.Input.GetKeyDown ( "e" ) || UnityEngine.Input.GetMouseButtonDown ( 0 ) )    
			usePressed                                                    =  true                                       ;                    
	}
}
