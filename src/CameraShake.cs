/*
 * Jitters the attached transform's rotation while a shake intensity stays positive. Once the shake
 * has run out and the player's BullRush component reports no bullRush, it eases the local y
 * rotation back toward zero. Shake arms the effect by setting the intensity and the per-frame
 * decay, and Update spends the intensity down each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraShake : MonoBehaviour {
	
	private Vector3 originPosition;
	private Quaternion originRotation;
	public float shake_decay;
	private float shake_intensity;
	private bool harlemShake;
	public GameObject player;
	private bool centered;
	
	public virtual void Start ()
	{
		harlemShake = false;
		centered = true;
	}
	
	public virtual void Update ()
	{
		// A pending harlemShake triggers one mild shake and is cleared so it fires once. Intensity
		// 0.35 with decay 0.004 lasts about 88 frames.
		if (harlemShake) {
			Shake (0.35f, 0.004f);
			harlemShake = false;
		}
		if (shake_intensity > 0) {
			centered = false;
			// Each quaternion component gets its own random offset within ±0.2 × intensity, added
			// to the current rotation, so offsets build on one another frame after frame.
			transform.rotation = new Quaternion ((transform.rotation.x + ((UnityEngine.Random.Range (-shake_intensity, shake_intensity) * .2f))), (transform.rotation.y + ((UnityEngine.Random.Range (-shake_intensity, shake_intensity) * .2f))), (transform.rotation.z + ((UnityEngine.Random.Range (-shake_intensity, shake_intensity) * .2f))), (transform.rotation.w + ((UnityEngine.Random.Range (-shake_intensity, shake_intensity) * .2f))));
			shake_intensity -= shake_decay;
		}
		// The bullRush value is looked up by name on the player's BullRush component every frame,
		// so the player object needs that component.
		if ((shake_intensity <= 0 && (!Boo.Lang.Runtime.RuntimeServices.ToBool (UnityScript.Lang.UnityRuntimeServices.GetProperty (player.GetComponent ("BullRush"), "bullRush"))))) {
			if (transform.localRotation.y > 0.001f) {
				
				Quaternion rotation = transform.localRotation;
				// A Lerp factor of 0.3 closes 30% of the remaining gap each frame, e.g. y goes 0.1
				// → 0.07 → 0.049.
				rotation.y = UnityEngine.Mathf.Lerp (transform.localRotation.y, 0, 1f / 100 * 30);
				transform.localRotation = rotation;
			} else {
				// Any y at or below 0.001, negative values included, snaps straight to zero and
				// marks the view centered.
				Quaternion rotation = transform.localRotation;
				rotation.y = 0;
				transform.localRotation = rotation;
				centered = true;
			}
		}
	}
	
	public virtual void Shake (float intensity, float decay)
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = intensity;
		shake_decay = decay;
	}
	
	virtual public void Main ()
	{
	}
}
