/*
 * Shows only the save banner: while the Lighter's saved flag is set, Update fades alphaLighter up
 * to 1 and back to 0 at 0.015 a frame and then clears the flag, and OnGUI draws the banner at that
 * alpha.
 */
using System;
using UnityEngine;

[Serializable]
public class Level4Alert : MonoBehaviour
{
	public bool showingLighter;
	public double alphaincLighter = 0.015;
	public double alphaLighter = 0.0001;
	public Texture2D save;
	private menustatemanager stateManager;
	
	public void Start ()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
        stateManager = player.GetComponent(typeof(menustatemanager)) as menustatemanager;
	}
	
	public void Update ()
	{
		
		if(((Lighter)GameObject.FindGameObjectWithTag("Lighter").GetComponent(typeof(Lighter))).saved)
		{
				if(!(alphaLighter > 1))
				{
					if(!showingLighter)
					{alphaLighter = alphaLighter + alphaincLighter;}
				}
				if(alphaLighter >= 1)
				{
					showingLighter = true;
				}
				if(!(alphaLighter < 0))
				{
					if(showingLighter == true)
					{alphaLighter = alphaLighter - alphaincLighter;}
				}
				// The fade takes about 67 frames up and 67 down, and clearing saved here is what
				// ends the banner.
				if(alphaLighter <= 0)
				{
					showingLighter = false;
					((Lighter)GameObject.FindGameObjectWithTag("Lighter").GetComponent(typeof(Lighter))).saved = false;
				}
		}
	}
			
	public void OnGUI() 
	{
		GUI.matrix = stateManager.ResolutionTransformMatrix;
		GUI.depth = 0;
		if(((Lighter)GameObject.FindGameObjectWithTag("Lighter").GetComponent(typeof(Lighter))).saved)
		{
			Color lighterColor = GUI.color;
			lighterColor.a = (float)alphaLighter; 
			GUI.color = lighterColor; 
			// The rect starts 780 above the top, so only its lower 300 units show.
			GUI.DrawTexture(new Rect(0, -780, 1920, 1080), save);
		}
	}
}
