using System;
using UnityEngine;

/// <summary>
/// A cold or warm zone. While the player stands in its trigger, HeatManagement adds change to the
/// player's heat each second; a negative change cools. ice holds the frost objects of a chase cube.
/// </summary>
[Serializable]
public class HeatChange : MonoBehaviour
{
	public float change;
	public GameObject[] ice;
}
