/// <summary>
/// Shows a full-screen texture panel when the player presses use while the Player's RayCaster is
/// aimed at this collider, and hides it on the next press or on the back button. Opening freezes
/// time, turns off MouseLook on the player, the main camera and the second camera in
/// Camera.allCameras, and shows the cursor; closing reverses each step. The player's Pause
/// component blocks both opening and closing, and its help flag freezes time and look on its own.
/// OnGUI draws the panel in a 1920×1080 layout scaled by the menustatemanager's matrix.
/// </summary>
[System.Serializable]
public class Narrative_Event : UnityEngine.MonoBehaviour
{
	private  UnityEngine.GameObject   playerController                                                             ;    
	private  RayCaster   rayCaster                                                                                 ;    
	private  UnityEngine.RaycastHit   hit                                                                          ;    
	private  System.Boolean   isDisplayed                                                                          ;                    
	/// <summary>
	/// True while this panel has frozen time. OnGUI draws the panel only when both this and
	/// isDisplayed are set.
	/// </summary>
	public  System.Boolean   pause                                                                                 ;                    
	private  UnityEngine.GameObject   cam                                                                          ;    
	private  UnityEngine.GameObject   playerCam                                                                    ;    
	private  System.String   currentState                                                                          ;                    
	private  menustatemanager   stateManager                                                                       ;    
	public  UnityEngine.GUISkin   skin                                                                             ;    
	public  UnityEngine.Texture2D   texture                                                                        ;    
	public   virtual   void   Start ()    
	{
		// Start needs an object tagged Player that carries RayCaster and menustatemanager. Update
		// also reads its Pause, MouseLook and Sprint components without checking for null.
		playerController                                              =  UnityEngine.GameObject.FindGameObjectWithTag ( "Player" ) ;    
		rayCaster                                                     =  playerController.GetComponent ( typeof(RayCaster) ) as RayCaster ;        
		stateManager                                                  =  playerController.GetComponent ( typeof(menustatemanager) ) as menustatemanager ;    
	}
	public   virtual   void   Update ()    
	{
		// RaycastHit is a struct, so this copies the RayCaster's latest hit each frame.
		hit                                                           =  rayCaster.hit                              ;                    
		// Update keeps running while timeScale is 0, which is why the closing press can still be
		// caught here.
		if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton2 ) || UnityEngine.Input.GetKeyDown ( "e" ) || UnityEngine.Input.GetMouseButtonDown ( 0 ) )    
		{
			// Opens only if this panel is closed, the ray hits this object's own collider, and the
			// Pause component's pause flag is off.
			if ( !pause && hit.collider  !=  null && hit.collider  ==  collider && !playerController.GetComponent<Pause>().pause )    
			{
				UnityEngine.Time.timeScale                            =  0                                          ;                    
				pause                                                 =  true                                       ;                    
				isDisplayed                                           =  true                                       ;                    
				playerController.GetComponent<MouseLook>().enabled    =  false                                      ;                     
				UnityEngine.Camera.mainCamera.GetComponent<MouseLook>().enabled  =  false                           ;                     
				// Indexing allCameras[1] needs at least two enabled cameras, or it throws.
				UnityEngine.Camera.allCameras[1].GetComponent<MouseLook>().enabled  =  false                        ;                     
				UnityEngine.Screen.showCursor                         =  true                                       ;                    
			}
			else    
			{
				// While this panel is open, any press closes it wherever the ray points, unless
				// the Pause component's pause flag is on.
				if ( ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton2 ) || UnityEngine.Input.GetKeyDown ( "e" ) || UnityEngine.Input.GetMouseButtonDown ( 0 ) ) && pause && !playerController.GetComponent<Pause>().pause )    
				{
					UnityEngine.Time.timeScale                        =  1                                          ;                    
					pause                                             =  false                                      ;                    
					isDisplayed                                       =  false                                      ;                    
					playerController.GetComponent<MouseLook>().enabled  =  true                                     ;                     
					UnityEngine.Camera.mainCamera.GetComponent<MouseLook>().enabled  =  true                        ;                     
					UnityEngine.Camera.allCameras[1].GetComponent<MouseLook>().enabled  =  true                     ;                     
					UnityEngine.Screen.showCursor                     =  false                                      ;                    
				}
			}
		}
		// While Pause.help is set, time is frozen and MouseLook and Sprint are turned off again on
		// every frame.
		if ( playerController.GetComponent<Pause>().help )    
		{
			UnityEngine.Time.timeScale                                =  0                                          ;                    
			playerController.GetComponent<MouseLook>().enabled        =  false                                      ;                     
			playerController.GetComponent<Sprint>().enabled           =  false                                      ;                     
			UnityEngine.Camera.mainCamera.GetComponent<MouseLook>().enabled  =  false                               ;                     
			UnityEngine.Camera.allCameras[1].GetComponent<MouseLook>().enabled  =  false                            ;                     
		}
		// Disabling MouseLook again on every frame while the panel is shown overrides anything
		// else that enables it in the meantime.
		if ( isDisplayed )    
		{
			playerController.GetComponent<MouseLook>().enabled        =  false                                      ;                     
			UnityEngine.Camera.mainCamera.GetComponent<MouseLook>().enabled  =  false                               ;                     
			UnityEngine.Camera.allCameras[1].GetComponent<MouseLook>().enabled  =  false                            ;                     
		}
	}
	public   virtual   void   OnGUI ()    
	{
		UnityEngine.GUI.depth                                         =  0                                          ;                    
		// The rects below are in a 1920×1080 space that this matrix maps onto the actual screen,
		// and the group covers that whole space.
		UnityEngine.GUI.matrix                                        =  stateManager.ResolutionTransformMatrix     ;    
		UnityEngine.GUI.BeginGroup ( new UnityEngine.Rect(0,0,1920,1080) ) ;        
		if ( pause && isDisplayed )    
		{
			UnityEngine.GUI.Box ( new UnityEngine.Rect(0,0,1920,1080),"" ) ;                
			UnityEngine.GUI.DrawTexture ( new UnityEngine.Rect(0,0,1920,1080),texture ) ;                
			UnityEngine.GUI.skin                                      =  skin                                       ;                    
			// The back button has no label, so its look comes entirely from the skin's "back"
			// style.
			if ( UnityEngine.GUI.Button ( new UnityEngine.Rect(60,30,160,60),"" ,UnityEngine.GUI.skin.GetStyle ( "back" )) )    
			{
				// Closing through the button repeats the closing steps of the press path in
				// Update.
				pause                                                 =  false                                      ;                    
				isDisplayed                                           =  false                                      ;                    
				UnityEngine.Time.timeScale                            =  1                                          ;                    
				// The back button re-enables MouseLook on the player and the cameras that Update
				// disabled.
				playerController.GetComponent<MouseLook>().enabled    =  true                                       ;                    
				UnityEngine.Camera.mainCamera.GetComponent<MouseLook>().enabled  =  true                            ;                    
				UnityEngine.Camera.allCameras[1].GetComponent<MouseLook>().enabled  =  true                         ;                    
				UnityEngine.Screen.showCursor                         =  false                                      ;                    
			}
		}
		UnityEngine.GUI.EndGroup (  ) ;        
	}
}
