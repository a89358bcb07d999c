/*
 * Draws full-screen frost and heat overlays whose layers and strength follow a heat value read
 * every frame from the player's HeatManagement_Menu component. Update reads heatLevel and
 * tempState by name through the Boo runtime and advances the shared alpha state. MasterAlphaAdjust
 * pulses guiAlpha, FadeInAlpha moves each overlay alpha toward or away from that pulse, and
 * FieldOfDepthAdjust drifts fovCounter in step with the pulse direction. OnGUI then reads those
 * fields, draws heat or white washes, and chooses TemperatureUp or TemperatureDown by the sign of
 * tempState.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class IceScreen_Menu : MonoBehaviour
{
	/// <summary>
	/// Seven frost layers with three texture variants each. The plain names are variant 0, the b
	/// names variant 1 and the c names variant 2, picked by iceSelect. Layer n is drawn at
	/// iceNAlpha once heatLevel drops below that layer's threshold.
	/// </summary>
	public Texture iceScreen1;

	public Texture iceScreen2;

	public Texture iceScreen3;

	public Texture iceScreen4;

	public Texture iceScreen5;

	public Texture iceScreen6;

	public Texture iceScreen7;

	public Texture iceScreen1b;

	public Texture iceScreen2b;

	public Texture iceScreen3b;

	public Texture iceScreen4b;

	public Texture iceScreen5b;

	public Texture iceScreen6b;

	public Texture iceScreen7b;

	public Texture iceScreen1c;

	public Texture iceScreen2c;

	public Texture iceScreen3c;

	public Texture iceScreen4c;

	public Texture iceScreen5c;

	public Texture iceScreen6c;

	public Texture iceScreen7c;

	/// <summary>
	/// Drawn only by TemperatureUp, at heatOneAlpha, while heatLevel is above 80.
	/// </summary>
	public Texture heatScreen7;

	/// <summary>
	/// OnGUI washes whiteWall over the screen below a heatLevel of 40 and again below 8. It washes
	/// heatWall above 80 and again above 92, so each pair of draws stacks.
	/// </summary>
	public Texture whiteWall;

	public Texture heatWall;

	/// <summary>
	/// Update reads heatLevel and tempState by name from this object's HeatManagement_Menu
	/// component every frame. BreathEffect spawns at its position.
	/// </summary>
	public GameObject player;

	public GameObject breathEffect;

	private int breathOnce;

	private int heartOnce;

	/// <summary>
	/// Held as a boxed object, so every comparison and arithmetic step on it goes through
	/// RuntimeServices.InvokeBinaryOperator. The results of its divisions therefore depend on the
	/// runtime type the heat component supplies.
	/// </summary>
	private object heatLevel;

	private object heatWallAlpha;

	/// <summary>
	/// Pulsing ceiling shared by the frost alphas and heatOneAlpha. It starts at 0.3 and rises by
	/// 0.005 per Update to 0.995, then swings between about 0.6 and 0.995. The first peak takes 139
	/// updates and each later half-swing about 80.
	/// </summary>
	private float guiAlpha = 0.3f;

	/// <summary>
	/// True while guiAlpha is falling. FieldOfDepthAdjust reads it too, so fovCounter rises while
	/// guiAlpha falls.
	/// </summary>
	private bool alphaAdjust;

	/// <summary>
	/// Per-layer frost opacities. FadeInAlpha moves each by 0.01 per Update, and the matching layer
	/// in TemperatureDown or TemperatureUp draws with it.
	/// </summary>
	private float iceOneAlpha;

	private float iceTwoAlpha;

	private float iceThreeAlpha;

	private float iceFourAlpha;

	private float iceFiveAlpha;

	private float iceSixAlpha;

	private float iceSevenAlpha;

	/// <summary>
	/// Opacity of heatScreen7. It moves in 0.1 steps, and when rising it is capped by guiAlpha and
	/// by 1.
	/// </summary>
	private float heatOneAlpha;

	public float fovCounter;

	/// <summary>
	/// Above zero means warming, which draws with TemperatureUp and fades frost out. Zero or below
	/// means cooling, which draws with TemperatureDown and fades frost in.
	/// </summary>
	private float tempState;

	/// <summary>
	/// Frost texture variant, cycling 0 to 2.
	/// </summary>
	private int iceSelect;

	private int breathCount;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Both values are fetched by name through the Boo runtime, and GetComponent by string
		// searches the player's components on each call.
		heatLevel = UnityRuntimeServices.GetProperty(player.GetComponent("HeatManagement_Menu"), "heatLevel");
		tempState = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(player.GetComponent("HeatManagement_Menu"), "tempState"));
		// Above 65 the variant index advances every frame, cycling 0, 1, 2, 0. Layer one is drawn
		// below 70, so in the 65 to 70 band it flickers between its three textures. At or below 65
		// every layer stays on whichever variant was last chosen.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 65)))
		{
			iceSelect++;
			if (iceSelect >= 3)
			{
				iceSelect = 0;
			}
		}
		// guiAlpha and alphaAdjust are updated first, so the fades cap against this frame's pulse
		// and fovCounter follows this frame's direction.
		MasterAlphaAdjust();
		FadeInAlpha();
		FieldOfDepthAdjust();
	}

	public virtual void OnGUI()
	{
		// Depth 10 puts these overlays behind OnGUI scripts that use lower depth values.
		GUI.depth = 10;
		// Above 92 two heat washes stack. For a heatLevel of 100.0 this draw uses alpha 8/15 ≈
		// 0.53 and the next uses 20/40 = 0.5, both with heatWall.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 92)))
		{
			GUI.color = new Color(1f, 1f, 1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", heatLevel, 92), 15)));
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), heatWall);
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 80)))
		{
			GUI.color = new Color(1f, 1f, 1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", heatLevel, 80), 40)));
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), heatWall);
		}
		// The cold wash strengthens as heat falls. At 20.0 its alpha is 20.1/80 ≈ 0.25, and the
		// 40.1 offset keeps the alpha above zero just under the 40 boundary.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 40)))
		{
			GUI.color = new Color(1f, 1f, 1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", 40.1f, heatLevel), 80)));
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), whiteWall);
		}
		// A tempState above zero selects TemperatureUp. Zero, a negative value or NaN selects
		// TemperatureDown.
		if (!(tempState > 0f))
		{
			TemperatureDown();
		}
		else if (!(tempState <= 0f))
		{
			TemperatureUp();
		}
		// Drawn after the frost layers so it sits on top of them. At a heatLevel of 4.0 the alpha
		// is (8 - 4)/8 = 0.5, reaching 1 at zero.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 8)))
		{
			GUI.color = new Color(1f, 1f, 1f, RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Subtraction", 8, heatLevel), 8)));
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), whiteWall);
		}
	}

	/// <summary>
	/// Steps each overlay alpha once per Update. Frost layer n has a heat ceiling (70, 60, 50, 40,
	/// 30, 25, 20) outside which its alpha is left unchanged. Inside the ceiling it fades out by
	/// 0.01 when warming above one bound and fades in by 0.01 below a second bound.
	/// </summary>
	public virtual void FadeInAlpha()
	{
		// Rises only while below both guiAlpha and 1, so the last step can overshoot guiAlpha by
		// up to 0.1. While cooling it falls by 0.1 per Update until it is at or below zero.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 80)) && !(tempState <= 0f))
		{
			if (!(heatOneAlpha >= guiAlpha))
			{
				if (heatOneAlpha < 1f)
				{
					heatOneAlpha += 0.1f;
				}
			}
		}
		else if (!(tempState > 0f) && !(heatOneAlpha <= 0f))
		{
			heatOneAlpha -= 0.1f;
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 70)))
		{
			// The else-if tests heat only, so the fade-in also runs while warming at or below 50.
			// For layer one at 55, warming fades it out and cooling fades it in. At 65, warming
			// fades it out and cooling leaves it unchanged.
			if (!(tempState <= 0f) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 50)))
			{
				iceOneAlpha -= 0.01f;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 60)))
			{
				// A rising alpha stops at guiAlpha and is then snapped to it, so a faded-in layer
				// keeps following the pulse to within 0.01.
				if (!(iceOneAlpha >= guiAlpha))
				{
					iceOneAlpha += 0.01f;
				}
				else
				{
					iceOneAlpha = guiAlpha;
				}
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 60)))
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
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 50)))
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
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 40)))
		{
			// Layer four fades out above 30 while warming and fades in below 30, so at exactly 30
			// neither branch runs.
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
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)))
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
		// Layer six uses a ceiling of 25, with 15 as the bound for both fading out and fading in.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 25)))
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
		// Layer seven has no lower heat bound. While warming below 20 it always fades out, and
		// while cooling it fades in only below 10.
		if (!RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 20)))
		{
			return;
		}
		if (!(tempState <= 0f))
		{
			iceSevenAlpha -= 0.01f;
			return;
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 10)))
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

	/// <summary>
	/// Drifts fovCounter with the guiAlpha pulse while heat is below 30. It moves by 0.08 per
	/// Update between 15 and 30 and by 0.13 at 15 or below, rising while alphaAdjust is true. A
	/// heat of 30 or more resets it to 0. A half-swing of about 80 updates moves it roughly 6.4 in
	/// the middle band or 10.4 in the cold band.
	/// </summary>
	public virtual void FieldOfDepthAdjust()
	{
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
			fovCounter = 0f;
		}
	}

	/// <summary>
	/// Moves guiAlpha by a fixed 0.005 per call with no time scaling. The direction flips once
	/// guiAlpha reaches 0.995 and again once it drops below 0.6. Starting from 0.3, the lower check
	/// keeps the flag false until the first peak.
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
	/// Draws the seven frost layers in order, each only below its own heat ceiling, at its own
	/// alpha, and with the texture variant chosen by iceSelect. Colder layers paint over warmer
	/// ones. GUI.color is set before each draw because it stays in effect for all later draws.
	/// </summary>
	public virtual void TemperatureDown()
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 70)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceOneAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen1);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen1b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen1c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 60)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceTwoAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen2);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen2b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen2c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 50)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceThreeAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen3);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen3b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen3c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 40)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceFourAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen4);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen4b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen4c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceFiveAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen5);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen5b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen5c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 25)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceSixAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen6);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen6b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen6c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 20)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceSevenAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen7);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen7b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen7c);
			}
		}
	}

	/// <summary>
	/// Draws the same frost stack as TemperatureDown, preceded by heatScreen7 at heatOneAlpha above
	/// 80. While warming, FadeInAlpha is lowering the frost alphas drawn here.
	/// </summary>
	public virtual void TemperatureUp()
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", heatLevel, 80)))
		{
			GUI.color = new Color(1f, 1f, 1f, heatOneAlpha);
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), heatScreen7);
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 70)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceOneAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen1);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen1b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen1c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 60)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceTwoAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen2);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen2b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen2c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 50)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceThreeAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen3);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen3b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen3c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 40)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceFourAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen4);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen4b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen4c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 30)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceFiveAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen5);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen5b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen5c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 25)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceSixAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen6);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen6b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen6c);
			}
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", heatLevel, 20)))
		{
			GUI.color = new Color(1f, 1f, 1f, iceSevenAlpha);
			if (iceSelect == 0)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen7);
			}
			if (iceSelect == 1)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen7b);
			}
			if (iceSelect == 2)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), iceScreen7c);
			}
		}
	}

	/// <summary>
	/// Counts calls in breathCount. On every 140th call, starting with the first at count 0, it
	/// spawns a breathEffect instance at the player's position, turned 180 degrees about y. It then
	/// parents the instance to the main camera and schedules its destruction after 4 seconds.
	/// </summary>
	public virtual void BreathEffect()
	{
		object breath = null;
		if (breathCount % 140 == 0)
		{
			breath = null;
			breath = Instantiate(breathEffect, new Vector3(player.gameObject.transform.position.x, player.gameObject.transform.position.y, player.gameObject.transform.position.z), Quaternion.Euler(0f, 180f, 0f));
			Transform cameraTransform = Camera.main.transform;
			object breathTransform = UnityRuntimeServices.GetProperty(breath, "transform");
			// Setting parent makes the instance follow the camera from then on. The propagate call
			// writes the changed transform back through the Boo runtime.
			RuntimeServices.SetProperty(breathTransform, "parent", cameraTransform);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", breathTransform) });
			Destroy((UnityEngine.Object)breath, 4f);
		}
		// breath is a local that starts null on every call, so this block runs only on the call
		// that spawned it.
		if (!RuntimeServices.EqualityOperator(breath, null))
		{
			// Each axis is set separately: read localPosition, change one component, then
			// PropagateValueTypeChanges writes the modified Vector3 back, since changing the
			// copied struct alone would not move the object.
			float xPositionPlayer = Camera.main.transform.localPosition.x;
			object transformX = UnityRuntimeServices.GetProperty(breath, "transform");
			object positionX = UnityRuntimeServices.GetProperty(transformX, "localPosition");
			RuntimeServices.SetProperty(positionX, "x", xPositionPlayer);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(transformX, "localPosition", positionX), new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", transformX) });
			// Values come from the camera's own localPosition, offset by +0.85 on z here and by
			// -2.4 on y below.
			float zPositionPlayer = Camera.main.transform.localPosition.z + 85f / 100f;
			object transformZ = UnityRuntimeServices.GetProperty(breath, "transform");
			object positionZ = UnityRuntimeServices.GetProperty(transformZ, "localPosition");
			RuntimeServices.SetProperty(positionZ, "z", zPositionPlayer);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(transformZ, "localPosition", positionZ), new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", transformZ) });
			float yPositionPlayer = Camera.main.transform.localPosition.y - 2.4f;
			object transformY = UnityRuntimeServices.GetProperty(breath, "transform");
			object positionY = UnityRuntimeServices.GetProperty(transformY, "localPosition");
			RuntimeServices.SetProperty(positionY, "y", yPositionPlayer);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(transformY, "localPosition", positionY), new UnityRuntimeServices.MemberValueTypeChange(breath, "transform", transformY) });
		}
		breathCount++;
	}

	public virtual void Main()
	{
	}
}
