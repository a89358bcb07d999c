/*
 * Groups sliding settings as plain serializable data with default values.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMotorSliding {

	public bool  enabled = true ;

	public float  slidingSpeed = 15;

	public float  sidewaysControl = 1.0f;

	public float  speedControl = 0.4f;
}
