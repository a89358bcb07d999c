/*
 * Plays the first level's scripted events as the player passes through trigger volumes.
 * OnTriggerEnter runs as a coroutine and picks an event by the trigger's name. Each event sets its
 * own flag first, so it fires once even if the player enters again during its waits. The LevelTwo
 * trigger saves the heat level and sets endOfLevel. After that, Update and OnGUI fade the screen
 * through FadeToBlack until the next level loads.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class LevelOneTriggers : MonoBehaviour
{
	public GameObject water;
	public GameObject waterSpray;
	public bool closed;
	public bool activated;
	public bool ceiling;
	public bool lighting;
	public GameObject[] fallingObj;
	public GameObject[] lights;
	public GameObject[] redLights;
	private float blackAlpha;
	private bool endOfLevel;
	public Texture blackLayer;
	public GameObject dust;
	public GameObject[] speakerlights;
	public AudioClip fallingCeiling;

	public LevelOneTriggers ()
	{
	}

	public virtual void  Start ()
	{
		// Red lights start dark, and the LightOff sequence later flickers them.
		for (int i = 0; i < redLights.Length; i++)
			redLights[i].light.intensity = 0;
	}

	
	public virtual void  Update ()
	{	
		if (endOfLevel && !(blackAlpha >= 1))
			FadeToBlack();

	}
	
	public virtual IEnumerator OnTriggerEnter (Collider collision)
	{
		if (collision.gameObject.tag == "Trigger") 
		{
			if (collision.gameObject.name == "LightOff" && !lighting) 
			{
				// Set before the first wait, so a second entry during the sequence does nothing.
				lighting = true;
				
				yield return new WaitForSeconds(1);
				
				for (int i = 0; i < lights.Length; i++)
					lights[i].light.intensity = 0;
				
				// Color takes components from 0 to 1, so an alpha of 255 is simply above full.
				RenderSettings.ambientLight = new Color(0,0,0,255); 
				
				yield return new WaitForSeconds(1);
				
				// Red lights go on, off, on, off, on, with gaps of 0.1, 0.1, 0.1 and 0.2 seconds,
				// and end lit at 0.5.
				for (int i = 0; i < redLights.Length; i++)
					redLights[i].light.intensity = 0.5F;
				
				yield return new WaitForSeconds(0.1f);
				
				for (int i = 0; i < redLights.Length; i++)
					redLights[i].light.intensity = 0;
				
				yield return new WaitForSeconds(0.1f);
				
				for (int i = 0; i < redLights.Length; i++)
					redLights[i].light.intensity = 0.5F;
				
				yield return new WaitForSeconds(0.1f);
				
				for (int i = 0; i < redLights.Length; i++)
					redLights[i].light.intensity = 0;
				
				yield return new WaitForSeconds(0.2f);
				
				for (int i = 0; i < redLights.Length; i++)
					redLights[i].light.intensity = 0.5F;
				
				UnityRuntimeServices.Invoke(Camera.main.GetComponent("CameraShake"), "Shake", new object[]{0.25f, .004f}, typeof(MonoBehaviour));
				
				yield return new WaitForSeconds(0.5f);
				
				for (int i = 0; i < speakerlights.Length; i++)
					speakerlights[i].light.color = new Color(0, 1, 0, 1);
				
				yield return new WaitForSeconds(3);
				
				for (int i = 0; i < speakerlights.Length; i++)
					speakerlights[i].light.color = new Color(1, 0, 0, 1); 
				
			}						
			// Because of the empty branch, the slam runs only for Event_SlamDoor and only while
			// closed is false.
			if (collision.gameObject.name != "Event_SlamDoor" || closed) {} 
			else		
			{
				UnityRuntimeServices.Invoke(Camera.main.GetComponent("CameraShake"), "Shake", new object[]{0.1f, .01f}, typeof(MonoBehaviour));
				closed = true;
				
				// Tells the door script to slam door one. It relies on the GameController's
				// component being named "LevelOneDoors".
				RuntimeServices.SetProperty(GameObject.FindGameObjectWithTag("GameController").GetComponent("LevelOneDoors"), "opening",1);			
			}
			
			if (collision.gameObject.name == "CeilingFall" && !ceiling) 
			{
				ceiling = true; 
				
				// Adding a Rigidbody to each falling object hands it to physics so it drops.
				// fallingObj needs at least two entries, since index 1 plays the sound.
				for (int i = 0; i < fallingObj.Length; i++)
					fallingObj[i].AddComponent ("Rigidbody");
				
				yield return new WaitForSeconds(0.7f);
				
				fallingObj[1].audio.PlayOneShot(fallingCeiling);
				
				yield return new WaitForSeconds(1.2f);
				
				// Dust appears at two fixed world positions, 1.2 and 1.5 seconds after the sound.
				Instantiate(dust, new Vector3(48f, 2.1f, -122.4f), Quaternion.Euler(0,0,0));
				
				yield return new WaitForSeconds(0.3f);
				
				Instantiate(dust, new Vector3(48.4f, 3.6f, -124.8f), Quaternion.Euler(0,0,0));
				
			}
			
			if(collision.gameObject.name == "LevelTwo")
			{
				// Setting Died to 0 makes the next level's Start save a fresh checkpoint. The heat
				// is read from HeatManagement on this same object.
				PlayerPrefs.SetInt("Died", 0);
				PlayerPrefs.SetFloat("HeatLevel", RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(gameObject.GetComponent("HeatManagement"), "heatLevel")));
				endOfLevel = true;
			}
		}
	}


	/// <summary>
	/// Repeats the lights-out and red flicker steps of the LightOff trigger, without the shake or
	/// the speaker lights. It sets lighting, so that trigger no longer fires afterward.
	/// </summary>
	public virtual IEnumerator LightsOff ()
	{
		
		lighting = true;
		
		yield return new WaitForSeconds(1);
				
		for (int i = 0; i < lights.Length; i++)
		{
			lights[i].light.intensity = 0;
		}
				
		RenderSettings.ambientLight = new Color(0,0,0,255); 
				
		yield return new WaitForSeconds(1);
				
		for (int i = 0; i < redLights.Length; i++)
		{
			redLights[i].light.intensity = 0.5F;
		}
				
		yield return new WaitForSeconds(0.1f);
				
		for (int i = 0; i < redLights.Length; i++)
		{
			redLights[i].light.intensity = 0;
		}
				
		yield return new WaitForSeconds(0.1f);
				
		for (int i = 0; i < redLights.Length; i++)
		{
			redLights[i].light.intensity = 0.5F;
		}
				
		yield return new WaitForSeconds(0.1f);
				
		for (int i = 0; i < redLights.Length; i++)
		{
			redLights[i].light.intensity = 0;
		}
				
		yield return new WaitForSeconds(0.2f);
				
		for (int i = 0; i < redLights.Length; i++)
		{
			redLights[i].light.intensity = 0.5F;
		}
	}
	
	public virtual void OnGUI ()
	{
		if(endOfLevel)
		{
			// Draws the texture over the whole screen with blackAlpha as its alpha, so the screen
			// darkens as the fade runs.
			GUI.color = new Color(1, 1, 1, blackAlpha); 
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackLayer);
		
		}
	}

	public virtual void FadeToBlack ()
	{
		// At 0.02 per frame it takes about 50 frames to reach 1. Update stops calling once
		// blackAlpha is 1 or more, so the level load is requested once.
		blackAlpha += .02f;
		if(blackAlpha >= 1)
		{
			Application.LoadLevel("Level2A");
			MonoBehaviour.print("Level Two");
		}
	}
}
