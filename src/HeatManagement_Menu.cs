using System;
using UnityEngine;

/// <summary>
/// The title screen's heat. Once mainmenu sets transition, the screen freezes over (IceScreen_Menu
/// draws it) for about two seconds, then the chosen option runs: 1 a new game, 2 continue from the
/// saved level (a new game when none is saved), 4 quit.
/// </summary>
[Serializable]
public class HeatManagement_Menu : MonoBehaviour
{
	public int option;
	public bool transition;
	public float heatLevel = 65;
	public float tempState;

	public virtual void Update()
	{
		if (!transition)
			return;
		tempState = -32.5f;
		heatLevel = Mathf.Max(heatLevel + tempState * Time.deltaTime, 0);
		if (heatLevel > 0)
			return;
		transition = false;
		if (option == 1)
		{
			PlayerPrefs.SetInt("Died", 0);
			Application.LoadLevel("Level1Real");
		}
		else if (option == 2)
		{
			string level = PlayerPrefs.GetString("Level");
			PlayerPrefs.SetInt("Died", level == "" ? 0 : 1);
			Application.LoadLevel(level == "" ? "Level1Real" : level);
		}
		else if (option == 4)
			Application.Quit();
	}
}
