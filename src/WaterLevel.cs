/*
 * Records or restores the player's checkpoint pose and heat when the scene starts, and tells the
 * checkpoint component on the GameController. It then lowers a water object 13 units each time
 * lower is raised. Update starts WaterDrop every frame, and each run either resets the target from
 * the current water height or moves the water one step toward it. OnGUI draws a translucent water
 * overlay while the player is below the surface.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WaterLevel : MonoBehaviour
{
	public GameObject water;
	public GameObject player;
	public GameObject valve1;
	public GameObject valve2;
	public GameObject valve3;
	public Texture waterTexture;
	
	public Vector3 start;
	public Vector3 end;
	public int percent;
	
	public bool lower;
	public int numValves;
	
	public bool reload;

	public virtual void Start ()
	{
		// start and end both begin at the current height, so the water stays still until lower or
		// Reload sets a target.
		lower = false;
		start = water.transform.position;
		end = water.transform.position;
		PlayerPrefs.SetString ("Level", "Level4RealNoSeriouslyThisOneIsIt");
	    // A "Died" value of 0 means a normal entry, so the pose is saved and the checkpoint is
	    // reset. Otherwise the saved pose is applied and the flag is cleared.
	    if (PlayerPrefs.GetInt ("Died") == 0)
	    {   
		    PlayerPrefs.SetFloat ("PlayerX", GameObject.FindGameObjectWithTag ("Player").transform.position.x);
			PlayerPrefs.SetFloat ("PlayerY", GameObject.FindGameObjectWithTag ("Player").transform.position.y);
		    PlayerPrefs.SetFloat ("PlayerZ", GameObject.FindGameObjectWithTag ("Player").transform.position.z);
		    PlayerPrefs.SetFloat ("PlayerRotX", Camera.main.transform.eulerAngles.x);
		    PlayerPrefs.SetFloat ("PlayerRotY", GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles.y);
			((checkpoint)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("checkpoint")).Reset ();
		}
	    else
	    {
	        PlayerPrefs.SetInt ("Died", 0);
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (PlayerPrefs.GetFloat ("PlayerX"), PlayerPrefs.GetFloat ("PlayerY"), PlayerPrefs.GetFloat ("PlayerZ"));
			Quaternion playerRotation = GameObject.FindGameObjectWithTag ("Player").transform.rotation;
			float savedRotY = PlayerPrefs.GetFloat ("PlayerRotY");
			playerRotation = Quaternion.Euler (playerRotation.eulerAngles.x, savedRotY, playerRotation.eulerAngles.z);
			GameObject.FindGameObjectWithTag ("Player").transform.rotation = playerRotation;
			Quaternion cameraRotation = Camera.main.transform.rotation; 
			cameraRotation = Quaternion.Euler (PlayerPrefs.GetFloat ("PlayerRotX"), cameraRotation.eulerAngles.y, cameraRotation.eulerAngles.z);
			Camera.main.transform.rotation = cameraRotation;
		}
		((HeatManagement)GameObject.FindGameObjectWithTag ("Player").GetComponent ("HeatManagement")).heatLevel = PlayerPrefs.GetFloat ("HeatLevel", 65);
		// Heat falls back to 65 when none is saved, and the stored value is then reset to 65 for
		// the next load.
		PlayerPrefs.SetFloat ("HeatLevel", 65);
		((checkpoint)GameObject.FindGameObjectWithTag ("GameController").GetComponent ("checkpoint")).LevelStart ();
	}
	
	public virtual void Update ()
	{
	    // A new coroutine starts every frame. During the 0.1 second wait after lower is raised,
	    // each frame's run also sees lower as true and resets start and end from the current
	    // height.
	    StartCoroutine (WaterDrop ());
	}
	
	public virtual IEnumerator WaterDrop ()
	{
	    if (lower)
	    {
	    	percent = 0;
	        start = water.transform.position;
			// Each raise sets a target 13 units below where the water is now, so drops stack. Two
			// raises give 26 units in total.
			end = new Vector3 (water.transform.position.x, water.transform.position.y - 13, water.transform.position.z);
			
			yield return new WaitForSeconds (0.1f);
		    lower = false;
		}
		// percent advances only while the water is above the target. The 0.5 factor spreads a drop
		// over 200 frames, so 13 units falls about 0.065 a frame.
		if (water.transform.position.y > end.y)
			percent++;
	    water.transform.position = Vector3.Lerp (start, end, (percent/100f)*0.5f);
	}
	
	public virtual void Reload ()
	{
		reload = true;
	    start = water.transform.position;
		// Rebuilds one combined drop of 13 units per valve from the current height. With numValves
		// 3, the water falls 39 units over 200 frames.
		end = new Vector3 (water.transform.position.x, water.transform.position.y - 13 * numValves, water.transform.position.z);
		percent = 0;
	}
	
	public virtual void OnGUI ()
	{
		// The overlay appears only while the player is below the water surface and to the right of
		// x = -40.
		if (player.transform.position.y < water.transform.position.y && player.transform.position.x > -40)
		{
			GUI.color = new Color (1, 1, 1, 0.3f);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), waterTexture);
	    }
	}
	
}
