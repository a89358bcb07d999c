/*
 * Draws full-screen frost and heat overlays on the GUI from the heatLevel and tempState values
 * read each frame from the player's HeatManagement component, and spawns a breath object attached
 * to the camera while tempState is negative. Update samples those two values, advances the ice
 * variant, ticks a shared pulsing alpha (guiAlpha) and its direction flag, then fades each overlay
 * layer's alpha and steps fovCounter from that same flag. OnGUI only reads the state Update left
 * behind: it stacks heat walls, a white wall, and, through TemperatureDown or TemperatureUp by the
 * sign of tempState, up to seven ice layers that add up as heatLevel drops. Every fade and counter
 * moves by a fixed step per Update call, not per second, so their speeds follow the frame rate.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class IceScreen : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Seven ice layers, each in three variants (plain, b, c) picked by iceSelect 0, 1 and 2; layer
	/// N is drawn while heatLevel is below 70, 50, 30, 20, 15, 10 and 5 respectively.
	/// </summary>
	public UnityEngine.Texture iceScreen1;

	public UnityEngine.Texture iceScreen2;

	public UnityEngine.Texture iceScreen3;

	public UnityEngine.Texture iceScreen4;

	public UnityEngine.Texture iceScreen5;

	public UnityEngine.Texture iceScreen6;

	public UnityEngine.Texture iceScreen7;

	public UnityEngine.Texture iceScreen1b;

	public UnityEngine.Texture iceScreen2b;

	public UnityEngine.Texture iceScreen3b;

	public UnityEngine.Texture iceScreen4b;

	public UnityEngine.Texture iceScreen5b;

	public UnityEngine.Texture iceScreen6b;

	public UnityEngine.Texture iceScreen7b;

	public UnityEngine.Texture iceScreen1c;

	public UnityEngine.Texture iceScreen2c;

	public UnityEngine.Texture iceScreen3c;

	public UnityEngine.Texture iceScreen4c;

	public UnityEngine.Texture iceScreen5c;

	public UnityEngine.Texture iceScreen6c;

	public UnityEngine.Texture iceScreen7c;

	/// <summary>
	/// Drawn only by TemperatureUp, above heatLevel 80, at heatOneAlpha.
	/// </summary>
	public UnityEngine.Texture heatScreen7;

	/// <summary>
	/// Drawn whatever tempState is while heatLevel is below 8, at alpha (8 - heatLevel) / 12, e.g.
	/// 0.5 at a float heatLevel of 2.
	/// </summary>
	public UnityEngine.Texture whiteWall;

	/// <summary>
	/// Drawn once above heatLevel 80 and a second time above 92, so the two copies stack.
	/// </summary>
	public UnityEngine.Texture heatWall;

	/// <summary>
	/// Must carry a component found by the name "HeatManagement" that exposes heatLevel and
	/// tempState; its position also sets where each breath object spawns.
	/// </summary>
	public UnityEngine.GameObject player;

	/// <summary>
	/// Cloned once every 140 cold frames by BreathEffect and destroyed 4 seconds after each spawn.
	/// </summary>
	public UnityEngine.GameObject breathEffect;

	private int breathOnce;

	private int heartOnce;

	/// <summary>
	/// Kept boxed as GetProperty returns it, so every comparison and sum on it is resolved at run
	/// time on its real numeric type; with an integer heatLevel the wall alpha divisions in OnGUI
	/// would also be integer divisions.
	/// </summary>
	private object heatLevel;

	private object heatWallAlpha;

	/// <summary>
	/// Shared pulse that caps every ice fade and heatOneAlpha's climb.
	/// </summary>
	private float guiAlpha;

	/// <summary>
	/// True while guiAlpha is falling; FieldOfDepthAdjust also uses it to pick the direction of
	/// fovCounter.
	/// </summary>
	private bool alphaAdjust;

	/// <summary>
	/// One alpha per ice layer; none has a lower clamp, so a long fade-out drives it below zero and
	/// the layer then needs that much longer to show again.
	/// </summary>
	private float iceOneAlpha;

	private float iceTwoAlpha;

	private float iceThreeAlpha;

	private float iceFourAlpha;

	private float iceFiveAlpha;

	private float iceSixAlpha;

	private float iceSevenAlpha;

	private float heatOneAlpha;

	/// <summary>
	/// Only written in this class: it swings up and down with alphaAdjust while heatLevel is below
	/// 30 and resets to 0 otherwise.
	/// </summary>
	public float fovCounter;

	/// <summary>
	/// Its sign picks the drawing path: above 0 uses TemperatureUp, otherwise TemperatureDown;
	/// below 0 also triggers BreathEffect.
	/// </summary>
	private float tempState;

	/// <summary>
	/// Index 0 to 2 of the ice texture variant drawn for every layer.
	/// </summary>
	private int iceSelect;

	/// <summary>
	/// Counts only the frames in which BreathEffect runs, so warm frames pause the spawn spacing.
	/// </summary>
	private int breathCount;

	public IceScreen()
	{
		// Starts below the 0.6 floor of the pulse, so the first climb to 0.995 takes about 139
		// frames instead of the usual 79.
		guiAlpha = 0.3f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Both values are re-read every frame by component and property name, so OnGUI and the
		// fades always see the player's current readings.
		heatLevel = UnityRuntimeServices.GetProperty(player.GetComponent("HeatManagement"), "heatLevel");
		tempState = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(player.GetComponent("HeatManagement"), "tempState"));
		// Above 65 the variant advances every frame (0, 1, 2, 0 ...); since ice is drawn below 70,
		// between 65 and 70 the first layer flickers through all three textures, and below 65 the
		// last chosen variant stays.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 65)))
		{
			iceSelect = iceSelect + 1;
			if (iceSelect >= 3)
			{
				iceSelect = 0;
			}
		}
		// Negative tempState (or NaN, which fails the >= test) runs the breath spawner each frame.
		if (!(tempState >= 0f))
		{
			BreathEffect();
		}
		// MasterAlphaAdjust runs first so that FadeInAlpha and FieldOfDepthAdjust use this frame's
		// guiAlpha and alphaAdjust.
		MasterAlphaAdjust();
		FadeInAlpha();
		FieldOfDepthAdjust();
	}

	public virtual void OnGUI()
	{
		UnityEngine.GUI.depth = 10;
		// Above 92 an extra heat wall fades in at (heatLevel - 92) / 15, e.g. 0.4 at a float
		// heatLevel of 98 and full at 107.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 92)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", heatLevel, 92), 15)));
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), heatWall);
		}
		// This also holds above 92, so both walls stack; at a float heatLevel of 100 they are
		// drawn at 8/15 ≈ 0.53 and 20/40 = 0.5.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 80)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", heatLevel, 80), 40)));
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), heatWall);
		}
		// The two branches are exclusive: 0 or below (or NaN) draws the cold path, above 0 the
		// warm path, which adds the heat screen.
		if (!(tempState > 0f))
		{
			TemperatureDown();
		}
		else if (!(tempState <= 0f))
		{
			TemperatureUp();
		}
		// Drawn after the ice layers, so the white wall lies on top of them.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 8)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", 8, heatLevel), 12)));
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), whiteWall);
		}
	}

	/// <summary>
	/// Moves each overlay alpha one step per call; heatOneAlpha moves by 0.1 and each ice alpha by
	/// 0.01, with guiAlpha as the ceiling.
	/// </summary>
	public virtual void FadeInAlpha()
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 80)) && !(tempState <= 0f))
		{
			// Steps of 0.1 can overshoot the ceiling: at guiAlpha 0.65 a heatOneAlpha of 0.6
			// passes the test and becomes 0.7.
			if (!(heatOneAlpha >= guiAlpha) && !(heatOneAlpha >= 1f))
			{
				heatOneAlpha += 0.1f;
			}
		}
		else if (!(tempState > 0f) && !(heatOneAlpha <= 0f))
		{
			// Fades out only while tempState is 0 or below; a small leftover above 0 can end up
			// just below zero. Warm frames at heatLevel 80 or less leave heatOneAlpha as it is.
			heatOneAlpha -= 0.1f;
		}
		// Layer 1: warming between 50 and 70 fades it out; otherwise below 60 it climbs toward
		// guiAlpha. E.g. warming at 55 gives -0.01 per frame, cooling at 55 gives +0.01, cooling
		// at 65 holds it, and warming at 45 also climbs.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 70)))
		{
			if (!(tempState <= 0f) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 50)))
			{
				iceOneAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 60)))
			{
				if (!(iceOneAlpha >= guiAlpha))
				{
					iceOneAlpha += 0.01f;
				}
				else
				{
					// Once reached, the layer tracks guiAlpha: a rising guiAlpha (+0.005 per
					// frame) is caught by the +0.01 steps, and a falling one pulls the layer
					// straight down through this assignment.
					iceOneAlpha = guiAlpha;
				}
			}
		}
		// Layer 2: warming between 40 and 50 fades it out; otherwise below 50 it climbs toward
		// guiAlpha.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 50)))
		{
			if (!(tempState <= 0f) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 40)))
			{
				iceTwoAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 50)))
			{
				if (!(iceTwoAlpha >= guiAlpha))
				{
					iceTwoAlpha += 0.01f;
				}
				else
				{
					iceTwoAlpha = guiAlpha;
				}
			}
		}
		// Layers 3 to 6 have a fade-in bound at or above their drawing bound, so inside the band
		// the climb runs whenever the fade-out test fails; e.g. warming at heatLevel 25 still
		// raises iceThreeAlpha.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)))
		{
			if (!(tempState <= 0f) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 30)))
			{
				iceThreeAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 40)))
			{
				if (!(iceThreeAlpha >= guiAlpha))
				{
					iceThreeAlpha += 0.01f;
				}
				else
				{
					iceThreeAlpha = guiAlpha;
				}
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 20)))
		{
			if (!(tempState <= 0f) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 30)))
			{
				iceFourAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)))
			{
				if (!(iceFourAlpha >= guiAlpha))
				{
					iceFourAlpha += 0.01f;
				}
				else
				{
					iceFourAlpha = guiAlpha;
				}
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 15)))
		{
			if (!(tempState <= 0f) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 20)))
			{
				iceFiveAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 20)))
			{
				if (!(iceFiveAlpha >= guiAlpha))
				{
					iceFiveAlpha += 0.01f;
				}
				else
				{
					iceFiveAlpha = guiAlpha;
				}
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 10)))
		{
			if (!(tempState <= 0f) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 15)))
			{
				iceSixAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 15)))
			{
				if (!(iceSixAlpha >= guiAlpha))
				{
					iceSixAlpha += 0.01f;
				}
				else
				{
					iceSixAlpha = guiAlpha;
				}
			}
		}
		// Layer 7: warming fades it at any heatLevel below 5; cooling makes it climb toward
		// guiAlpha.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 5)))
		{
			if (!(tempState <= 0f))
			{
				iceSevenAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 10)))
			{
				if (!(iceSevenAlpha >= guiAlpha))
				{
					iceSevenAlpha += 0.01f;
				}
				else
				{
					iceSevenAlpha = guiAlpha;
				}
			}
		}
	}

	/// <summary>
	/// Steps fovCounter by a band-dependent amount, in the direction given by alphaAdjust, so it
	/// swings with the guiAlpha pulse.
	/// </summary>
	public virtual void FieldOfDepthAdjust()
	{
		// Bands: strictly between 15 and 30 steps ±0.08, 15 or below steps ±0.13, and 30 or above
		// resets. A half-cycle of about 79 frames gives swings of about 6.3 and 10.3.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 15)))
		{
			if (alphaAdjust)
			{
				fovCounter += 0.08f;
			}
			else
			{
				fovCounter -= 0.08f;
			}
		}
		else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", heatLevel, 15)))
		{
			if (alphaAdjust)
			{
				fovCounter += 0.13f;
			}
			else
			{
				fovCounter -= 0.13f;
			}
		}
		else
		{
			fovCounter = 0;
		}
	}

	/// <summary>
	/// Moves guiAlpha in a triangle wave between about 0.6 and 0.995, 0.005 per frame, so each
	/// direction lasts about 79 frames.
	/// </summary>
	public virtual void MasterAlphaAdjust()
	{
		if (alphaAdjust)
		{
			guiAlpha -= 0.005f;
		}
		else
		{
			guiAlpha += 0.005f;
		}
		// Turn points are checked after the step, so the value can reach 0.995 before turning down
		// and dip just under 0.6 before turning up.
		if (!(guiAlpha < 0.995f))
		{
			alphaAdjust = true;
		}
		if (!(guiAlpha >= 0.6f))
		{
			alphaAdjust = false;
		}
	}

	/// <summary>
	/// Stacks every ice layer whose threshold heatLevel is below, each at its own alpha, using the
	/// variant chosen by iceSelect. E.g. at heatLevel 12 layers 1 to 5 are drawn, and deeper layers
	/// are drawn last so they sit on top. GUI.color is set before each layer because it persists
	/// for all later draws.
	/// </summary>
	public virtual void TemperatureDown()
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 70)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceOneAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen1);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen1b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen1c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 50)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceTwoAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen2);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen2b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen2c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceThreeAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen3);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen3b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen3c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 20)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceFourAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen4);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen4b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen4c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 15)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceFiveAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen5);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen5b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen5c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 10)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceSixAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen6);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen6b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen6c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 5)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceSevenAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen7);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen7b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen7c);
			}
		}
	}

	/// <summary>
	/// Same ice stack as TemperatureDown, after first drawing the heat screen; because the heat
	/// screen needs heatLevel above 80 and ice needs below 70, the two never show in the same call.
	/// </summary>
	public virtual void TemperatureUp()
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 80)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, heatOneAlpha);
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), heatScreen7);
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 70)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceOneAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen1);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen1b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen1c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 50)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceTwoAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen2);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen2b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen2c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceThreeAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen3);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen3b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen3c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 20)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceFourAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen4);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen4b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen4c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 15)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceFiveAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen5);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen5b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen5c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 10)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceSixAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen6);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen6b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen6c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 5)))
		{
			UnityEngine.GUI.color = new UnityEngine.Color(1f, 1f, 1f, iceSevenAlpha);
			if (iceSelect == 0)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen7);
			}
			if (iceSelect == 1)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen7b);
			}
			if (iceSelect == 2)
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height), iceScreen7c);
			}
		}
	}

	/// <summary>
	/// Spawns a breath object at intervals of 140 cold frames and places it relative to the main
	/// camera.
	/// </summary>
	public virtual void BreathEffect()
	{
		// Local and null on each call, so the positioning block below only runs on the frame that
		// spawns an object.
		object breath = default(object);
		// The first cold call (count 0) spawns at once, then every 140th.
		if (breathCount % 140 == 0)
		{
			breath = null;
			// Cloned at the player's world position, turned 180 degrees about the Y axis.
			breath = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(breathEffect, new UnityEngine.Vector3(player.gameObject.transform.position.x, player.gameObject.transform.position.y, player.gameObject.transform.position.z), UnityEngine.Quaternion.Euler(0f, 180f, 0f)));
			UnityEngine.Transform transform = UnityEngine.Camera.main.transform;
			object breathTransform = UnityRuntimeServices.GetProperty(breath, "transform");
			// Parented to the main camera so it moves with the view for its lifetime.
			RuntimeServices.SetProperty(breathTransform, "parent", transform);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
			{
				new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", breathTransform)
			});
			object breathObject = breath;
			if (!(breath is UnityEngine.Object))
			{
				breathObject = RuntimeServices.Coerce(breathObject, typeof(UnityEngine.Object));
			}
			// At 60 frames per second a 140-frame spacing is about 2.3 s, shorter than this 4 s
			// lifetime, so two breath objects can exist at once.
			UnityEngine.Object.Destroy((UnityEngine.Object)breathObject, 4f);
		}
		if (!RuntimeServices.EqualityOperator(breath, null))
		{
			// Copies the camera's own localPosition into the breath's localPosition, which is now
			// relative to the camera; e.g. a camera local position of (0, 1.6, 0) gives a breath
			// position of (0, -0.8, 0.85).
			float x = UnityEngine.Camera.main.transform.localPosition.x;
			object transformX = UnityRuntimeServices.GetProperty(breath, "transform");
			object positionX = UnityRuntimeServices.GetProperty(transformX, "localPosition");
			// localPosition is a Vector3 struct, so the edited copy has to be written back through
			// the transform; each axis repeats this read, edit and write-back.
			RuntimeServices.SetProperty(positionX, "x", x);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
			{
				new UnityRuntimeServices.MemberValueTypeChange(transformX, "localPosition", positionX),
				new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", transformX)
			});
			// Pushed 0.85 forward along the camera's local Z.
			float z = UnityEngine.Camera.main.transform.localPosition.z + 0.85f;
			object transformZ = UnityRuntimeServices.GetProperty(breath, "transform");
			object positionZ = UnityRuntimeServices.GetProperty(transformZ, "localPosition");
			RuntimeServices.SetProperty(positionZ, "z", z);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
			{
				new UnityRuntimeServices.MemberValueTypeChange(transformZ, "localPosition", positionZ),
				new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", transformZ)
			});
			// Dropped 2.4 below the camera's local Y.
			float y = UnityEngine.Camera.main.transform.localPosition.y - 2.4f;
			object transformY = UnityRuntimeServices.GetProperty(breath, "transform");
			object positionY = UnityRuntimeServices.GetProperty(transformY, "localPosition");
			RuntimeServices.SetProperty(positionY, "y", y);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
			{
				new UnityRuntimeServices.MemberValueTypeChange(transformY, "localPosition", positionY),
				new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", transformY)
			});
		}
		breathCount++;
	}
}
