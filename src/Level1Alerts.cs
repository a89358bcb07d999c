/*
 * Shows the level's tutorial hints one at a time as overlays that fade in and out, plus a save
 * banner while the Lighter's saved flag is set. Alert triggers and two openCamera count values
 * raise unlockedAlerts; Update fades the current hint and sets complete, and OnGUI then moves
 * alertIndex on. unlockedAlerts is only a count, so hints appear in index order, not in the order
 * they were unlocked.
 */
using System;
using UnityEngine;

[Serializable]
public class Level1Alerts : MonoBehaviour
{
	public Texture2D activeTexture;
	public Texture2D moving;
	public Texture2D mouse;
	public Texture2D lighter;
	public Texture2D cold;
	public Texture2D valve;
	public Texture2D water;
	public Texture2D bull;
	public Texture2D fire;
	public Texture2D read;
	public Texture2D highlight;
	public Texture2D save;
	public bool movingAlert;
	public bool mouseAlert;
	public bool highAlert;
	public bool lighterAlert;
	public bool coldAlert;
	public bool valveAlert;
	public bool waterAlert;
	public bool bullAlert;
	public bool readAlert;
	public bool fireAlert;
	public bool showing;
	public bool complete;
	public double alphainc = 0.015;
	public int alertIndex;
	public int unlockedAlerts = 0;
	public double alpha = 0.0001;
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
		// Compared with the Lighter's saved flag below.
		// Maps alertIndex to its hint texture; an index of 10 or more keeps the last texture.
		if(alertIndex == 0)
		{
			activeTexture = mouse;
		}
		if(alertIndex == 1)
		{
			activeTexture = moving;
		}
		if(alertIndex == 2)
		{
			activeTexture = lighter;
		}
		if(alertIndex == 3)
		{
			activeTexture = valve;
		}
		if(alertIndex == 4)
		{
			activeTexture = highlight;
		}
		if(alertIndex == 5)
		{
			activeTexture = water;
		}
		if(alertIndex == 6)
		{
			activeTexture = bull;
		}
		if(alertIndex == 7)
		{
			activeTexture = cold;
		}
		if(alertIndex == 8)
		{
			activeTexture = fire;
		}
		if(alertIndex == 9)
		{
			activeTexture = read;
		}
		// Starting at 0.0001 and rising 0.015 a frame, alpha first passes 1 on the 67th frame
		// (1.0051). showing flips that same frame and alpha drops back to 0.9901, and after 67
		// more frames it sits at -0.0149 with complete set.
		if(alertIndex < unlockedAlerts)
		{
			// Once OnGUI clears showing, the next hint fades in from -0.0149 + 0.015 = 0.0001.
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
		
		// The save banner runs its own fade on alphaLighter. When that fade reaches 0 it clears
		// the Lighter's saved flag, so the banner stops being drawn and can fade again on the next
		// save.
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
		// The test is exact equality, so count must land on 1400 or 1450. movingAlert is shared
		// with the AlertMoving trigger, so only the first of the two unlocks a hint.
		if(((openCamera)GetComponent("openCamera")).count == 1400 && movingAlert == false)
		{
			unlockedAlerts++;
			movingAlert = true;
		}
		if(((openCamera)GetComponent("openCamera")).count == 1450 && mouseAlert == false)
		{
			unlockedAlerts++;
			mouseAlert = true;
		}
	}
			
	public void OnTriggerEnter(Collider collision) 
	{
		{
			if(collision.gameObject.tag == ("Alert"))
			{
				// Each named trigger unlocks once; its flag keeps a re-entry from counting again.
				if(collision.gameObject.name == "AlertMoving" && movingAlert == false)
				{	
					unlockedAlerts++;
					movingAlert = true;
				}
				if(collision.gameObject.name == "AlertLighter" && lighterAlert == false)
				{	
					unlockedAlerts++;
					lighterAlert = true;
				}
				if(collision.gameObject.name == "AlertCold" && coldAlert == false)
				{	
					unlockedAlerts++;
					coldAlert = true;
				}
				if(collision.gameObject.name == "AlertHigh" && highAlert == false)
				{	
					unlockedAlerts++;
					highAlert = true;
				}
				if(collision.gameObject.name == "AlertValve" && valveAlert == false)
				{	
					unlockedAlerts++;
					valveAlert = true;
				}
				if(collision.gameObject.name == "AlertWater" && waterAlert == false)
				{	
					unlockedAlerts++;
					waterAlert = true;
				}
				if(collision.gameObject.name == "AlertBull" && bullAlert == false)
				{
					unlockedAlerts++;
					bullAlert = true;
				}
				if(collision.gameObject.name == "AlertFire" && fireAlert == false)
				{	
					unlockedAlerts++;
					fireAlert = true;
				}
				if(collision.gameObject.name == "AlertRead" && readAlert == false)
				{	
					unlockedAlerts++;
					readAlert = true;
				}
			}
		}
	}
	
	
	public void OnGUI()
	{ 
		GUI.matrix = stateManager.ResolutionTransformMatrix;
		GUI.depth = 0;
		// Moves to the next hint only after Update has finished its fade, and clears showing so
		// the next fade starts upward.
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
		// Indices 0, 1, 3, 8 and 9 cover the whole 1920 by 1080 canvas, 4 and 5 use fixed
		// lower-right boxes, and every other index draws at the texture's own size from (520,
		// 820).
		if(alertIndex == 0 ||alertIndex == 1 ||alertIndex == 3  ||alertIndex == 9 || alertIndex == 8)
		{
			GUI.DrawTexture(new Rect(0, 0, 1920, 1080 ), activeTexture);
		}
		else if(alertIndex == 4)
		{
			GUI.DrawTexture(new Rect(1220, 720, 500, 250 ), activeTexture);
		}
		else if(alertIndex == 5)
		{
			GUI.DrawTexture(new Rect(1220, 720, 500, 190 ), activeTexture);
		}
		else
		{
			GUI.DrawTexture(new Rect(520, 820, activeTexture.width , activeTexture.height), activeTexture);
		}
		if(((Lighter)GameObject.FindGameObjectWithTag("Lighter").GetComponent(typeof(Lighter))).saved)
		{
			Color lighterColor = GUI.color;
			lighterColor.a = (float)alphaLighter; 
			GUI.color = lighterColor; 
			// Shifted up 780, so only the lower 300 units of the banner fall on the canvas.
			GUI.DrawTexture(new Rect(0, -780, 1920, 1080), save);
		}
	}
}
