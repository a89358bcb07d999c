using UnityEngine;

/// <summary>
/// The cutscene part of EndOfLevelCutscene (camPos 2): the view moves to the cutscene camera while
/// the water drops, then the player's camera, pose and control come back.
/// </summary>
public partial class EndOfLevelCutscene
{
	private bool lighterGivenBack;

	public virtual void CamCutScene ()
	{
		if (state == 0)
		{
			oldPos = transform.position;
			oldRot = transform.rotation;
			cam1.enabled = false;
			cam2.enabled = true;
			barsUp = true;
			state = 1;
		}
		// The cutscene ends with the water drop (percent 200) or on Space, which sets state 2.
		if (((WaterLevel)levelManager.GetComponent ("WaterLevel")).percent >= 200)
			state = 2;
		if (state == 2)
		{
			cam1.enabled = true;
			cam2.enabled = false;
			transform.position = oldPos;
			transform.rotation = oldRot;
			// ValveTurner took control away when the valve turned.
			Camera.main.GetComponent<CameraBob>().enabled = true;
			GetComponent<MouseLook>().enabled = true;
			Camera.main.GetComponent<MouseLook>().enabled = true;
			GetComponent<CharacterMotor>().canControl = true;
			barsUp = false;
			// CutsceneCamera disables the lighter once, on its first run.
			if (!lighterGivenBack)
				((Lighter)lighter.GetComponent (typeof(Lighter))).ChangeDisabled ();
			lighterGivenBack = true;
			blackAlpha = 1;
			camPos = 3;
		}
	}
}
