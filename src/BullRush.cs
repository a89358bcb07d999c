using System;
using UnityEngine;

/// <summary>
/// Sprinting into the level's breakable door knocks it down and shakes the camera. bullRush is
/// true while the player sprints; doorBreaking stays set once the door is broken, so a checkpoint
/// can restore it.
/// </summary>
[Serializable]
public class BullRush : MonoBehaviour
{
	public bool bullRush;
	public bool doorBreaking;
	public GameObject door;
	private Sprint sprint;
	private CharacterMotor motor;

	public virtual void Start()
	{
		sprint = GetComponent<Sprint>();
		motor = GetComponent<CharacterMotor>();
	}

	public virtual void Update()
	{
		// Sprinting is told as Lighter tells it: the motor runs at the sprint speed.
		bullRush = sprint.runSpeed == motor.movement.maxForwardSpeed;
		// A broken door that still stands gets a Rigidbody and falls.
		if (doorBreaking && door != null && door.GetComponent<Rigidbody>() == null)
			door.AddComponent<Rigidbody>();
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (bullRush && !doorBreaking && door != null && hit.collider == door.collider)
		{
			doorBreaking = true;
			Camera.main.GetComponent<CameraShake>().Shake(0.35f, 0.004f);
		}
	}
}
