/*
 * Runs the same fade-in, fade-out hint sequence as the first level's alerts, with four hints all
 * drawn over the full 1920 by 1080 canvas, plus the same save banner tied to the Lighter's saved
 * flag. Named Alert triggers raise unlockedAlerts, Update fades the hint at alertIndex and sets
 * complete, and OnGUI advances the index.
 */
using System;
using UnityEngine;

[Serializable]
public class Level2Alert : MonoBehaviour
{
	public Texture2D activeTexture;
	public Texture2D pickup;
	public Texture2D jump;
	public Texture2D save;
	public Texture2D fuelInterface;
	public bool jumpAlert;
	public bool pickupAlert;
	public bool pickupAlert2;
	public bool fuelInterfaceAlert;
	public bool showing;
	public bool complete;
	public int alertIndex = 0;
	public int unlockedAlerts = 0;
	public double alpha = 0.0001;
	public double alphainc =  0.015;
	public bool showingLighter;
	public double alphaincLighter =  0.015;
	public double alphaLighter = 0.0001;
	private menustatemanager stateManager;
		
	public void Start ()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
        stateManager = player.GetComponent(typeof(menustatemanager)) as menustatemanager;
	}
		
	// Update is called once per frame
	public void Update ()
	{
		// Index 0 is the fuel interface, 1 is jump, and 2 and 3 are pickup; at 4 or above the last
		// texture stays.
		if(alertIndex == 1)
		{
			activeTexture = jump;
		}
		if(alertIndex == 2)
		{
			activeTexture = pickup;
		}
		if(alertIndex == 3)
		{
			activeTexture = pickup;
		}
		if(alertIndex == 0)
		{
			activeTexture = fuelInterface;
		}
		// Rising 0.015 a frame from 0.0001, alpha passes 1 after 67 frames, then falls for 67 more
		// to -0.0149 and sets complete.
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
		
		// When the banner's fade ends, saved is cleared on the Lighter, which also stops OnGUI
		// from drawing the banner.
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
				// Hints show in index order however they are unlocked, so touching AlertPickup2
				// first still shows the fuel interface hint first.
				if(collision.gameObject.name == "AlertJump" && jumpAlert == false)
				{	
					unlockedAlerts++;
					jumpAlert = true;
				}
				if(collision.gameObject.name == "AlertPickup" && pickupAlert == false)
				{	
					unlockedAlerts++;
					pickupAlert = true;
				}
				if(collision.gameObject.name == "AlertPickup2" && pickupAlert2 == false)
				{	
					unlockedAlerts++;
					pickupAlert2 = true;
				}
				if(collision.gameObject.name == "AlertFuelInterface" && fuelInterfaceAlert == false)
				{	
					unlockedAlerts++;
					fuelInterfaceAlert = true;
				}
			}
		}
	}
		
		
	public void OnGUI() 
	{
		GUI.matrix = stateManager.ResolutionTransformMatrix;
		GUI.depth = 0;
		// complete is set in Update and consumed here, so the index moves on between fades, never
		// partway through one.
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
		GUI.DrawTexture(new Rect(0, 0, 1920, 1080 ), activeTexture);
		if(((Lighter)GameObject.FindGameObjectWithTag("Lighter").GetComponent(typeof(Lighter))).saved)
		{
			Color lighterColor = GUI.color;
			lighterColor.a = (float)alphaLighter; 
			GUI.color = lighterColor; 
			// Drawn 780 units above the top, leaving the lower 300 on screen.
			GUI.DrawTexture(new Rect(0, -780, 1920, 1080), save);
		}
	}
}
