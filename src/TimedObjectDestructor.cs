/*
 * Destroys its game object timeOut seconds after Awake, optionally detaching children first so
 * they survive the destruction.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut;
	public bool detachChildren;

	public TimedObjectDestructor() {
		timeOut = 1f;
	}
	public virtual void Awake() {
		Invoke("DestroyNow", timeOut);
	}

	public virtual void DestroyNow() {
		if (detachChildren) {
			transform.DetachChildren();
		}
		GameObject.Destroy(gameObject);
	}
}
