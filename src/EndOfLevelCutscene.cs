/*
 * Draws a full-screen black fade and letterbox bars for the player, and moves through camera
 * phases in camPos. The screen fades in from black at start. After the "Level 5" trigger it fades
 * out and loads "Level 5". When WaterLevel.lower is raised, camPos 1 fades to black, 2 calls
 * CamCutScene every frame, and 3 fades back in and moves on to 4.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class EndOfLevelCutscene : MonoBehaviour
{
	private bool doOnce;
	
	public GameObject hall;
	public GameObject levelManager;
	
	public Texture blackLayer;
	private float blackAlpha = 1;
	private bool endOfLevel;
	
	public int camPos;
	public Camera cam1;
	public Camera cam2;

	private Vector3 oldPos;
	private Quaternion oldRot;
	
	private object hit;
	
	private int camDone;
	
	private int state;
	
	private bool barsUp;
	
	private float topPos;
	
	public GameObject lighter;
	
	public virtual void Update ()
	{
		// blackAlpha starts at 1, so each scene opens fully black and clears in 50 frames.
		if (blackAlpha > 0 && !endOfLevel)
	    	blackAlpha -= 0.02f;
	    if (endOfLevel && !(blackAlpha >= 1))
		   FadeToBlack ();
	       
	    if (Input.GetKeyDown (KeyCode.Space) && state != 0)
			state = 2;
		
		// camDone turns a raised lower flag into a single switch to camPos 1. It resets when lower
		// falls, so the next raise starts the sequence again.
		if (((WaterLevel)levelManager.GetComponent ("WaterLevel")).lower)
		{
			if (camDone == 0)
				camPos = 1;
			camDone = 1;
		}
		else
			camDone = 0;
		CameraPos ();
		
		if (barsUp)
		{
			// Bars grow or shrink 5 pixels a frame, up to an eighth of the screen height. At 1080
			// pixels that is 135 pixels, reached in 27 frames.
			if (topPos < Screen.height/8)
				topPos += 5;
		}
		else
		{
			if (topPos > 0)
				topPos -= 5;
		}
	    
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider collision)
	{
		if (collision.gameObject.name == "EndShakeTrigger" && !doOnce)
		{
			((CameraShake)Camera.main.GetComponent ("CameraShake")).Shake (0.25f, 0.002f);
			doOnce = true;
			yield return new WaitForSeconds (0.5f);
			// Half a second after the shake, the hall is tilted by adding to the x component of
			// its local rotation quaternion.
			Quaternion hallRot = hall.transform.localRotation;
			hallRot.x += 0.02f;
			hall.transform.localRotation = hallRot;
		}
		if (collision.gameObject.tag == "Trigger")
		{
		    if (collision.gameObject.name == "Level 5")
		    {
				PlayerPrefs.SetInt ("Died", 0);
				// Stores the current heat so the next level's Start reads it from "HeatLevel".
				PlayerPrefs.SetFloat ("HeatLevel", ((HeatManagement)this.gameObject.GetComponent ("HeatManagement")).heatLevel);
				// Update then calls FadeToBlack every frame until blackAlpha reaches 1.
				endOfLevel = true;
			}
		}
	}
	
	public virtual void OnGUI ()
	{
		GUI.color = new Color (1, 1, 1, blackAlpha);
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackLayer);
		
		if (barsUp || topPos > 0)
	    {
	    	GUI.color = new Color (1, 1, 1, 1);
			// Both bars use the same black texture at full opacity, one from the top and one from
			// the bottom edge.
			GUI.DrawTexture (new Rect (0, 0, Screen.width, topPos), blackLayer);
			GUI.DrawTexture (new Rect (0, Screen.height - topPos, Screen.width, Screen.height), blackLayer);
		}
	}
	
	public virtual void FadeToBlack ()
	{
	    blackAlpha += 0.02f;
	    // Loads the scene on the first frame alpha reaches 1, which takes 50 frames from clear.
	    if (!(blackAlpha < 1))
		   Application.LoadLevel ("Level 5");
	}
	
	public virtual void CameraPos ()
	{
	    if (camPos == 1)
	    {
	    	blackAlpha += 0.05f;
		    if (blackAlpha >= 1)
			   camPos = 2;
		}
	    if (camPos == 2)
	        CamCutScene ();
	        
	    if (camPos == 3)
	    {
	    	blackAlpha -= 0.05f;
	        if (blackAlpha <= 0)
	        	camPos++;
	        // Resetting state to 0 makes the Space key stop setting state to 2.
	        state = 0;
	    }
	}
	
}
