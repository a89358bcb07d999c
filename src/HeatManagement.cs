using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's body heat, 0 to 100. tempState is this frame's rate per second: the sum of the
/// change of every HeatChange zone the player is inside. At 0 the player dies and the level is
/// reloaded from its checkpoint with the fuel the checkpoint saved.
/// </summary>
[Serializable]
public class HeatManagement : MonoBehaviour
{
	public float heatLevel = 65;
	public float stableHeatLevel = 50;
	public float tempState;
	public bool death;
	public int state;
	public int initialFuel;
	private List<HeatChange> zones = new List<HeatChange>();

	public virtual void Start()
	{
		initialFuel = PlayerPrefs.GetInt("Fuel");
	}

	public virtual void Update()
	{
		tempState = 0;
		zones.RemoveAll(zone => zone == null);
		foreach (HeatChange zone in zones)
			tempState += zone.change;
		float oldHeat = heatLevel;
		heatLevel = Mathf.Clamp(heatLevel + tempState * Time.deltaTime, 0, 100);
		// Warming back up to the stable level gives a breath of relief.
		if (oldHeat < stableHeatLevel && heatLevel >= stableHeatLevel)
			GetComponent<BreathController>().Heat_ReliefBreath();
		if (heatLevel <= 0 && !death)
		{
			death = true;
			state = 4;
			StartCoroutine(Die());
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		HeatChange zone = other.GetComponent<HeatChange>();
		if (zone != null && !zones.Contains(zone))
			zones.Add(zone);
	}

	public virtual void OnTriggerExit(Collider other)
	{
		zones.Remove(other.GetComponent<HeatChange>());
	}

	/// <summary>
	/// Reloads the level under "Level" from its checkpoint, as the pause menu's checkpoint button
	/// does, with the fuel back to what it was when the checkpoint was saved.
	/// </summary>
	public virtual IEnumerator Die()
	{
		yield return new WaitForSeconds(2);
		PlayerPrefs.SetInt("Died", 1);
		PlayerPrefs.SetInt("Fuel", initialFuel);
		Application.LoadLevel(PlayerPrefs.GetString("Level"));
	}
}
