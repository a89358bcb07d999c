using System;
using UnityEngine;

/// <summary>
/// What the player looks at: each frame a ray from the centre of the screen, 10 units long.
/// holdingBox is set while a MoveableObject is carried.
/// </summary>
[Serializable]
public class RayCaster : MonoBehaviour
{
	public RaycastHit hit;
	public bool holdingBox;

	public virtual void Update()
	{
		Ray ray = Camera.main.ScreenPointToRay(new Vector3((float)(Screen.width / 2), (float)(Screen.height / 2), 0));
		Physics.Raycast(ray, out hit, 10);
	}
}
