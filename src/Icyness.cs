/*
 * Holding keypad 1 or 2 moves _icyness on this material by 0.1 a frame, clamped to 0.5 through 50,
 * and reaching either bound clears changed.
 */
using System;
using UnityEngine;

[Serializable]
public class Icyness : MonoBehaviour
{
	public float currValue = 0.5f;
	public bool changed = false;
	
	public void Start()
	{
		
	}

	public void Update()
	{
		if(Input.GetKey(KeyCode.Keypad1))
		{
			currValue += 0.1f;
			changed = true;
		}
		else if(Input.GetKey(KeyCode.Keypad2))
		{
			currValue -= 0.1f;
			changed = true;
		}
		if(currValue < 0.5f)
		{
			currValue = 0.5f;
			changed = false;
		}
		if(currValue > 50)
		{
			currValue = 50;
			changed = false;
		}
		gameObject.renderer.material.SetFloat("_icyness", currValue);
	}
}
