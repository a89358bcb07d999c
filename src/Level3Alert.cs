/*
 * Fades a single bull hint in and out once its AlertBull trigger is entered, and shows the save
 * banner while the Lighter's saved flag is set. Update drives both fades, and OnGUI advances
 * alertIndex and draws both under menustatemanager's resolution matrix.
 */
using System;
using UnityEngine;

[Serializable]
public class Level3Alert : MonoBehaviour
{
	public Texture2D activeTexture;
	public Texture2D bull;
	public bool bullAlert;
	public bool showing;
	public bool complete;
	public int alertIndex = 0;
	public int unlockedAlerts = 0;
	public double alpha = 0.0001;
	public double alphainc =  0.015;
	private menustatemanager stateManager;
	
	public bool showingLighter;
	public double alphaincLighter =  0.015;
	public double alphaLighter = 0.0001;
	public Texture2D save;
	
	public void Start ()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
        stateManager = player.GetComponent(typeof(menustatemanager)) as menustatemanager;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Only index 0 sets a texture, so after the bull hint finishes, activeTexture keeps it and
		// it is drawn with alpha left at -0.0149.
		if(alertIndex == 0)
		{
			activeTexture = bull;
		}
		// The fade runs only while the hint is unlocked and not yet passed: up by 0.015 a frame to
		// 1, then down to 0 or below.
		if(alertIndex < unlockedAlerts)
		{
			if(!(alpha > 1))
			{
				if(!showing)
				{alpha = alpha + alphainc;}
			}
			if(alpha >= 1)
			{
				showing = true;
			}
			if(!(alpha < 0))
			{
				if(showing == true)
				{alpha = alpha - alphainc;}
			}
			if(alpha <= 0)
			{
				complete = true;
			}
		}
		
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
				// Reaching 0 clears the Lighter's saved flag, which ends the banner until the next
				// save.
				if(alphaLighter <= 0)
				{
					showingLighter = false;
					((Lighter)GameObject.FindGameObjectWithTag("Lighter").GetComponent(typeof(Lighter))).saved = false;
				}
		}
	}
			
	public void OnTriggerEnter(Collider collision) 
	{
		{
			if(collision.gameObject.tag == ("Alert"))
			{
				// bullAlert keeps repeated entries from raising unlockedAlerts past 1.
				if(collision.gameObject.name == "AlertBull" && bullAlert == false)
				{	
					unlockedAlerts++;
					bullAlert = true;
				}
			}
		}
	}
		
	public void OnGUI() 
	{
		GUI.matrix = stateManager.ResolutionTransformMatrix;
		GUI.depth = 0;
		if(complete && alertIndex < unlockedAlerts)
		{
			showing = false;
			complete = false;
			alertIndex++;
		}
		GUI.depth = 0;
		Color c = GUI.color;
		c.a = (float)alpha; 
		GUI.color = c; 
		// Drawn at the texture's own size from (520, 820) on the 1920 by 1080 canvas.
		GUI.DrawTexture(new Rect(520, 820, activeTexture.width , activeTexture.height), activeTexture);
		if(((Lighter)GameObject.FindGameObjectWithTag("Lighter").GetComponent(typeof(Lighter))).saved)
		{
			Color lighterColor = GUI.color;
			lighterColor.a = (float)alphaLighter; 
			GUI.color = lighterColor; 
			GUI.DrawTexture(new Rect(0, -780, 1920, 1080), save);
		}
	}
}
