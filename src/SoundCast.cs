using System;
using UnityEngine;

/// <summary>
/// What the player stands on, for the footstep sounds: 0 nothing below, 1 a floor, 2 a floor
/// tagged "Wood".
/// </summary>
[Serializable]
public class SoundCast : MonoBehaviour
{
	public int floorState;

	public virtual void Update()
	{
		RaycastHit floor;
		if (!Physics.Raycast(transform.position, Vector3.down, out floor, 10))
			floorState = 0;
		else if (floor.collider.gameObject.tag == "Wood")
			floorState = 2;
		else
			floorState = 1;
	}
}
