/*
 * Saves or restores the player's checkpoint pose when the scene starts, then plays a timed credits
 * sequence once state becomes 1. On a fresh entry Start stores the player's position, the camera's
 * pitch and the player's yaw; after a death it puts them back instead. Update fades five credit
 * panels in one after another, fades them all out together, then fades in a black layer and starts
 * EndGame, which loads the title scene. OnGUI draws everything at the current alphas through the
 * resolution matrix of the menustatemanager on the player, so Start must have run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CreditsScreen : MonoBehaviour
{
	public Texture blackLayer;
	private float alpha; 
	
	private float alphaArtists;
	private float alphaProgrammers;
	private float alphaAudio;
	private float alphaGame;
	private float alphaProd;

	public int state; 

	public Texture2D artists;
	public Texture2D audioCredits;
	public Texture2D gameDesign;
	public Texture2D programmers;
	public Texture2D producers;

	public bool creditsDone;
	public bool showingArtists;
	public bool showingProgrammers;
	public bool showingAudio;
	public bool showingGame;
	public bool showingProd;
	public bool showingCredits;
	
	public Texture2D specialThanks;
	
	private menustatemanager stateManager;
	
	public virtual void Start ()
	{
		PlayerPrefs.SetString ("Level", "Level 5");
	    // A "Died" value of 0 means the level was entered normally, so the current pose becomes
	    // the checkpoint. Otherwise the saved pose is applied and the flag is cleared, so the next
	    // normal load saves again.
	    if (PlayerPrefs.GetInt ("Died") == 0)
	    {   
		    PlayerPrefs.SetFloat ("PlayerX", GameObject.FindGameObjectWithTag ("Player").transform.position.x);
			PlayerPrefs.SetFloat ("PlayerY", GameObject.FindGameObjectWithTag ("Player").transform.position.y);
		    PlayerPrefs.SetFloat ("PlayerZ", GameObject.FindGameObjectWithTag ("Player").transform.position.z);
		    // The view's pitch and the player's yaw are stored as Euler angles and turned back on a
		    // restore.
		    PlayerPrefs.SetFloat ("PlayerRotX", Camera.main.transform.eulerAngles.x);
		    PlayerPrefs.SetFloat ("PlayerRotY", GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles.y);
		}
	    else
	    {
	        PlayerPrefs.SetInt ("Died", 0);
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (PlayerPrefs.GetFloat ("PlayerX"), PlayerPrefs.GetFloat ("PlayerY"), PlayerPrefs.GetFloat ("PlayerZ"));
			Quaternion playerRotation = GameObject.FindGameObjectWithTag ("Player").transform.rotation;
			float savedRotY = PlayerPrefs.GetFloat ("PlayerRotY");
			// Only the yaw comes from the save. The player keeps its current x and z angles, and
			// the camera below takes only its pitch.
			playerRotation = Quaternion.Euler (playerRotation.eulerAngles.x, savedRotY, playerRotation.eulerAngles.z);
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = playerRotation; 
			Quaternion cameraRotation = Camera.main.transform.rotation; 
			cameraRotation = Quaternion.Euler (PlayerPrefs.GetFloat ("PlayerRotX"), cameraRotation.eulerAngles.y, cameraRotation.eulerAngles.z);
			Camera.main.transform.rotation = cameraRotation; 
		}    
		((HeatManagement)GameObject.FindGameObjectWithTag ("Player").GetComponent ("HeatManagement")).heatLevel = PlayerPrefs.GetFloat ("HeatLevel", 65);
		PlayerPrefs.SetFloat ("HeatLevel", 65);
		
		// OnGUI reads this every frame, so a player without a menustatemanager makes every GUI
		// pass fail.
		stateManager = (menustatemanager)GameObject.FindGameObjectWithTag ("Player").GetComponent(typeof(menustatemanager));
	}
	
	/// <summary>
	/// Nothing runs until state is 1, which WhiteFadeTrigger sets by name.
	/// </summary>
	public virtual void Update ()
	{
		if (state == 1)
		{
		    // Each panel starts only after the previous one's showing flag is set, giving the
		    // order artists, programmers, game design, audio, producers. At 0.01 a frame each
		    // fade-in takes about 100 frames.
		    if (alphaArtists < 1 && !showingArtists)
		    {
				alphaArtists += 0.01f;
				if (alphaArtists >= 1)
					showingArtists = true;
		    }
		    if (alphaProgrammers < 1 && !showingProgrammers && showingArtists == true)
		    {
				alphaProgrammers += 0.01f;
				if (alphaProgrammers >= 1)
					showingProgrammers = true;
		    }
		    if (alphaGame < 1 && !showingGame && showingProgrammers == true)
		    {
				alphaGame += 0.01f;
				if (alphaGame >= 1)
					showingGame = true;
			}
		    if (alphaAudio < 1 && !showingAudio && showingGame == true)
		    {
				alphaAudio += 0.01f;
				if (alphaAudio >= 1)
					showingAudio = true;
		    }
		    if (alphaProd < 1 && !showingProd && showingAudio == true)
		    {
				alphaProd += 0.01f;
				if (alphaProd >= 1)
				{
					showingProd = true;
					// Reaching full producers alpha is the only way the shared fade-out starts.
					showingCredits = true;
				}
		    }
		    
		    // All five alphas drop together. The fade-in branches stay off because every showing
		    // flag is already true.
		    if (showingCredits == true)
		    {
		    	alphaAudio -= 0.01f;
		    	alphaGame -= 0.01f;
		    	alphaArtists -= 0.01f;
		    	alphaProgrammers -= 0.01f;
		    	alphaProd -= 0.01f;
		    }
		    // All panels start fading out from about 1 at once. Programmers crossing below 0 is
		    // what marks the credits as done.
		    if (alphaProgrammers < 0)
		    {
		    	creditsDone = true;
		    }
		    if (creditsDone == true)
		    {
		    	alpha += 0.01f;
		    	if (alpha > 1)
			   		StartCoroutine (EndGame ());
			}
	    }
	}
	
	public virtual void OnGUI ()
	{
		GUI.matrix = stateManager.ResolutionTransformMatrix;
		if (state == 1)
		{
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alphaArtists);
			print (artists.width + ": " + artists.height);
			// The rects use the same 1920 by 1080 space as the black layer, and GUI.matrix scales
			// them to the real screen.
			GUI.DrawTexture (new Rect (1500, 115, 371, 869), artists);
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alphaProgrammers);
			GUI.DrawTexture (new Rect (1000, 115, 407, 491), programmers);
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alphaGame);
			GUI.DrawTexture (new Rect (525, 115, 360, 392), gameDesign);
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alphaProd);
			GUI.DrawTexture (new Rect (1000, 675, 363, 303), producers);
			// GUI.color is not changed between these two draws, so special thanks fades with the
			// producers panel.
			GUI.DrawTexture (new Rect (525, 675, 363 , 207), specialThanks);
			GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alphaAudio);
			GUI.DrawTexture (new Rect (100, 115, 356, 584), audioCredits);

			if (creditsDone == true) {
				// The tint is full white so only alpha changes, and the black texture draws in its
				// own colour.
				GUI.color = new Color (1, 1, 1, alpha);
				GUI.DrawTexture (new Rect (0, 0, 1920, 1080), blackLayer);
			}
		}
	}
	
	public virtual IEnumerator EndGame ()
	{
	    // After the screen is fully black, waits 1.5 seconds before showing the cursor and
	    // leaving.
	    yield return new WaitForSeconds (1.5f);
		Screen.showCursor = true;
	    PlayerPrefs.SetString ("Level", "Level 5");
		Application.LoadLevel ("newTitleNew");
	}
	
	
}
