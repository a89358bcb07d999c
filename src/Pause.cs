/// <summary>
/// The pause menu, with continue, restart from checkpoint, help and quit. It works by mouse, by
/// arrow keys with Return, or by a gamepad stick with button 0.
/// </summary>
[System.Serializable]
public class Pause : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Set by Escape or pad button 7 when no menu is open, and cleared by Escape, button 7 or the
	/// continue button. The selection, confirmation and help input below act only while it is true.
	/// Narrative_Event reads it and neither opens nor closes a note while it is set.
	/// </summary>
	public  System.Boolean   pause                                                                                 ;                    
	/// <summary>
	/// Read but never assigned in this class. While it is true, Escape and button 7 neither open
	/// nor close the menu, and the menu buttons are not drawn.
	/// </summary>
	public  System.Boolean   options                                                                               ;                    
	/// <summary>
	/// Its CameraBob and MouseLook are turned off while paused and back on when the menu closes. It
	/// must be assigned, because GetComponent is called on it directly.
	/// </summary>
	public  UnityEngine.GameObject   cam                                                                           ;    
	/// <summary>
	/// Only its MouseLook is toggled with the pause state.
	/// </summary>
	public  UnityEngine.GameObject   playerCam                                                                     ;    
	public  System.String   currentState                                                                           ;                    
	/// <summary>
	/// Set by the help button and cleared in OnGUI once useHelp is true. While it is set, the menu
	/// group is hidden and Escape does nothing. Narrative_Event also holds time at 0 and keeps look
	/// disabled on every frame it is set.
	/// </summary>
	public  System.Boolean   help                                                                                  ;                    
	public  UnityEngine.Texture2D   helpText                                                                       ;    
	public  UnityEngine.GUISkin   skin                                                                             ;    
	/// <summary>
	/// True on the frame Return or pad button 0 is pressed while paused. Update sets it before
	/// OnGUI runs, and OnGUI then presses the button at currentSelection.
	/// </summary>
	public  System.Boolean   use                                                                                   ;                    
	/// <summary>
	/// Index of the highlighted button: 0 continue, 1 checkpoint, 2 help, 3 quit, matching the
	/// buttonSelect slots in OnGUI. Lower indices are drawn higher on screen, which is why up
	/// decrements it.
	/// </summary>
	public  System.Int32   currentSelection                                                                        ;                    
	/// <summary>
	/// True while the Vertical axis is off zero, so one held push steps the selection only once.
	/// </summary>
	public  System.Boolean   joystickActive                                                                        ;                    
	/// <summary>
	/// A request to close help. It comes from pad buttons 0 or 1 in Update or from the back button
	/// in OnGUI.
	/// </summary>
	public  System.Boolean   useHelp                                                                               ;                    
	/// <summary>
	/// Drawn at its own pixel size from the top-left of the 1920x1080 space, so only a 1920x1080
	/// texture fills the screen.
	/// </summary>
	public  UnityEngine.Texture2D   pauseTexture                                                                   ;    
	/// <summary>
	/// Must be assigned. Both GUI groups take its ResolutionTransformMatrix to map the 1920x1080
	/// layout onto the real screen.
	/// </summary>
	public  menustatemanager   stateManager                                                                        ;    
	public   virtual   void   Start ()    
	{
	}
	/// <summary>
	/// Runs before OnGUI in each frame, so the use and useHelp flags set here are seen by OnGUI in
	/// the same frame. The steps run in order: pause toggling, then confirmation, then selection
	/// steps and their wrap, then help, then the level keys.
	/// </summary>
	public   virtual   void   Update ()    
	{
		// The menu opens only when no menu is already open and the player is not dead.
		if ( UnityEngine.Input.GetKeyDown ( "escape" ) && !pause && !options && !help && !UnityEngine.GameObject.FindGameObjectWithTag ( "Player" ).GetComponent<HeatManagement>().death || UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton7 ) && !pause && !options && !help && !UnityEngine.GameObject.FindGameObjectWithTag ( "Player" ).GetComponent<HeatManagement>().death )    
		{
			// In "Level 5" time keeps running while the game is paused.
			if ( UnityEngine.PlayerPrefs.GetString ( "Level" )  !=  "Level 5" )    
				UnityEngine.Time.timeScale                            =  0                                          ;                    
			pause                                                     =  true                                       ;                    
			// Sprint and MouseLook are taken from this GameObject, so Pause must sit on the same
			// object as both or these lines fail.
			GetComponent<Sprint>().enabled                            =  false                                      ;                    
			GetComponent<MouseLook>().enabled                         =  false                                      ;                    
			cam.GetComponent<CameraBob>().enabled                     =  false                                      ;                     
			cam.GetComponent<MouseLook>().enabled                     =  false                                      ;                     
			playerCam.GetComponent<MouseLook>().enabled               =  false                                      ;                     
			UnityEngine.Screen.showCursor                             =  true                                       ;                    
		}
		else    
		{
			// Because this sits in the else, it cannot run on the frame the menu opened, so one
			// Escape press never opens and closes the menu together. It does not check death, so
			// an open menu can still be closed.
			if ( ( UnityEngine.Input.GetKeyDown ( "escape" ) && pause && !options && !help ) || ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton7 ) && pause && !options && !help ) )    
			{
				pause                                                 =  false                                      ;                    
				// In Level 5, timeScale was never set to 0 when the menu opened, so it is left
				// alone here too.
				if ( UnityEngine.PlayerPrefs.GetString ( "Level" )  !=  "Level 5" )    
					UnityEngine.Time.timeScale                        =  1.0f                                       ;                    
				GetComponent<MouseLook>().enabled                     =  true                                       ;                    
				GetComponent<Sprint>().enabled                        =  true                                       ;                    
				cam.GetComponent<CameraBob>().enabled                 =  true                                       ;                    
				cam.GetComponent<MouseLook>().enabled                 =  true                                       ;                    
				playerCam.GetComponent<MouseLook>().enabled           =  true                                       ;                    
				UnityEngine.Screen.showCursor                         =  false                                      ;                    
			}
		}
		float   vertical                                              =  UnityEngine.Input.GetAxis ( "Vertical" )   ;    
		// Both branches require pause, so use keeps its value while the menu is closed.
		if ( ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.Return ) && pause ) || ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton0 ) && pause ) )    
			use                                                       =  true ;        
		else    
		{
			// This is false only when both Return and button 0 are down together, so use is
			// cleared on nearly every frame after it is set.
			if ( ( !UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.Return ) && pause ) || ( !UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton0 ) && pause ) )    
				use                                                       =  false ;        
		}
		// A stick moves the selection once per push. joystickActive stays set until the axis
		// returns to exactly 0, and that blocks further steps until then.
		if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.UpArrow ) && pause || !( UnityEngine.Input.GetAxis ( "Vertical" ) <= 0 ) && !joystickActive && pause )    
		{
			// An axis above 0 counts as up only while joystickActive is false. The UpArrow test
			// does not depend on that flag.
			currentSelection--                                        ;                    
			print ( currentSelection ) ;                
		}
		if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.DownArrow ) && pause || !( UnityEngine.Input.GetAxis ( "Vertical" ) >= 0 ) && !joystickActive && pause )    
		{
			currentSelection++                                        ;                    
			print ( currentSelection ) ;                
		}
		// This runs after both step tests, so the frame a push begins still steps once. From then
		// until the axis reads exactly 0, joystickActive blocks further steps. For example, an
		// axis of 0.3 held for ten frames moves the selection by one.
		if ( vertical != 0 && !joystickActive )    
			joystickActive                                            =  true                                       ;                    
		else    
		{
			if ( vertical  ==  0 && joystickActive )    
				joystickActive                                        =  false                                      ;                    
		}
		// The four entries wrap around: up from 0 goes to 3, and down from 3 goes to 0.
		if ( currentSelection > 3 )    
			currentSelection                                          =  0                                          ;                    
		// Wrapping here in Update, before OnGUI runs, keeps the index within buttonSelect's four
		// slots when OnGUI writes buttonSelect[currentSelection].
		if ( currentSelection < 0 )    
			currentSelection                                          =  3                                          ;                    
		// The pad press that picks help through use only sets help later, in OnGUI, after this
		// test has run. So that same press does not also close help.
		if ( help && UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton1 ) && pause || help && UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.JoystickButton0 ) && pause )    
			useHelp                                                   =  true ;        
		// OnGUI closes help whenever useHelp is true. Without this clearing, a stale true would
		// close help in the same OnGUI call that opened it the next time.
		if ( !help )    
			useHelp                                                   =  false ;        
		// Function keys load levels directly, whether or not the game is paused.
		if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.F1 ) ) UnityEngine.Application.LoadLevel ( "Level1Real" ) ;        
		else    
		{
			// Only the first matching key in the chain loads, so F1 wins if several are pressed in
			// one frame.
			if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.F2 ) ) UnityEngine.Application.LoadLevel ( "Level2A" ) ;            
			else    
			{
				if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.F3 ) ) UnityEngine.Application.LoadLevel ( "Level3Real" ) ;                
				else    
				{
					if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.F4 ) ) UnityEngine.Application.LoadLevel ( "Level4RealNoSeriouslyThisOneIsIt" ) ;                    
					else    
					{
						if ( UnityEngine.Input.GetKeyDown ( UnityEngine.KeyCode.F5 ) ) UnityEngine.Application.LoadLevel ( "Level 5" ) ;                        
					}
				}
			}
		}
	}
	/// <summary>
	/// Unity can call this several times per frame, once per GUI event. The menu group and the help
	/// group each work in the 1920x1080 space set by the state manager's matrix.
	/// </summary>
	public   virtual   void   OnGUI ()    
	{
		// Made fresh on each call so that a click from an earlier GUI event never stays set. The
		// slot order is the order of currentSelection.
		bool[]   buttonSelect                                         =  new bool[4]                                ;                    
		UnityEngine.GUI.matrix                                        =  stateManager.ResolutionTransformMatrix     ;    
		UnityEngine.GUI.depth                                         =  0                                          ;                    
		UnityEngine.GUI.BeginGroup ( new UnityEngine.Rect(0,0,1920,1080) ) ;        
		// The skin must hold the continue, checkpoint, help, quit and back styles looked up below.
		UnityEngine.GUI.skin                                          =  skin                                       ;                    
		// The menu is hidden while help or options is up, so confirmation presses cannot trigger
		// menu buttons behind the help screen.
		if ( pause && !options && !help )    
		{
			// This sets a string property on the optionsmenu component by name. A missing
			// component or property fails only at runtime.
			Boo.Lang.Runtime.RuntimeServices.SetProperty ( gameObject.GetComponent ( "optionsmenu" ), "backButtonState", "UNPAUSE" ) ;            
			UnityEngine.GUI.DrawTexture ( new UnityEngine.Rect(0,0,pauseTexture.width,pauseTexture.height),pauseTexture ) ;                
			// The four buttons share x 730 and width 477 and sit about 74 to 76 units apart
			// vertically. Their labels are empty, so the style supplies the look.
			buttonSelect[0]                                           =  UnityEngine.GUI.Button ( new UnityEngine.Rect(730,348,477,56),"" ,UnityEngine.GUI.skin.GetStyle ( "continue" )) ;                 
			buttonSelect[1]                                           =  UnityEngine.GUI.Button ( new UnityEngine.Rect(730,424,477,56),"" ,UnityEngine.GUI.skin.GetStyle ( "checkpoint" )) ;                 
			buttonSelect[2]                                           =  UnityEngine.GUI.Button ( new UnityEngine.Rect(730,498,477,57),"" ,UnityEngine.GUI.skin.GetStyle ( "help" )) ;                 
			buttonSelect[3]                                           =  UnityEngine.GUI.Button ( new UnityEngine.Rect(730,572,477,56),"" ,UnityEngine.GUI.skin.GetStyle ( "quit" )) ;                 
			// Keyboard or pad confirmation presses the highlighted button as if it had been
			// clicked. It relies on use being set in Update during the same frame.
			if ( use )    
				buttonSelect[ currentSelection ]                      =  true                                       ;                    
			// Continue undoes what opening did. Unlike the Escape path, it sets timeScale to 1
			// without the Level 5 test.
			if ( buttonSelect[ 0 ]  )    
			{
				pause                                                 =  false                                      ;                    
				UnityEngine.Time.timeScale                            =  1                                          ;                    
				GetComponent<MouseLook>().enabled                     =  true                                       ;                    
				GetComponent<Sprint>().enabled                        =  true                                       ;                    
				cam.GetComponent<CameraBob>().enabled                 =  true                                       ;                    
				cam.GetComponent<MouseLook>().enabled                 =  true                                       ;                    
				playerCam.GetComponent<MouseLook>().enabled           =  true                                       ;                    
				UnityEngine.Screen.showCursor                         =  false                                      ;                    
			}
			if ( buttonSelect[ 1 ]  )    
			{
				// "Died" is set so that the reloaded level can start from its checkpoint. The
				// level reloaded is the one stored under "Level", not necessarily the loaded
				// scene.
				UnityEngine.PlayerPrefs.SetInt ( "Died", 1 ) ;                
				// timeScale is global and survives a level load, so it is reset first or the
				// reloaded level would start frozen.
				UnityEngine.Time.timeScale                            =  1                                          ;                    
				UnityEngine.Application.LoadLevel ( UnityEngine.PlayerPrefs.GetString ( "Level" ) ) ;                
			}
			if ( buttonSelect[ 2 ]  )    
				help                                                  =  true                                       ;                    
			if ( buttonSelect[ 3 ]  )    
			{
				// Reset for the same reason before the title scene loads.
				UnityEngine.Time.timeScale                            =  1                                          ;                    
				UnityEngine.Application.LoadLevel ( "newTitleNew" ) ;        
			}
		}
		// Each BeginGroup needs a matching EndGroup in the same call.
		UnityEngine.GUI.EndGroup (  ) ;        
		// A second group is drawn so that help shows on its own after the menu group closes. This
		// is needed because help hides the menu above.
		UnityEngine.GUI.matrix                                        =  stateManager.ResolutionTransformMatrix     ;    
		UnityEngine.GUI.depth                                         =  0                                          ;                    
		UnityEngine.GUI.BeginGroup ( new UnityEngine.Rect(0,0,1920,1080) ) ;        
		UnityEngine.GUI.skin                                          =  skin                                       ;                    
		// The help button earlier in this same call can set help, so the help screen appears on
		// the same GUI event that chose it.
		if ( help )    
		{
			// helpText fills the space below a 50-unit top margin.
			UnityEngine.GUI.Label ( new UnityEngine.Rect(0,50,1920,1080),helpText ) ;                
			// The back button only requests closing; the test below does the actual close.
			if ( UnityEngine.GUI.Button ( new UnityEngine.Rect(70,930,160,60),"" ,UnityEngine.GUI.skin.GetStyle ( "back" )) )    
				useHelp                                               =  true ;        
			// useHelp is set from Update by pad buttons 0 or 1, or by the back button here. Either
			// one closes help and returns to the menu.
			if ( useHelp )    
				help                                                  =  false ;        
		}
		UnityEngine.GUI.EndGroup (  ) ;        
	}
}
