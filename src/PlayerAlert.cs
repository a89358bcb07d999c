/*
 * Shows a texture alert once it joins the player's AlertManager alertList, either when the
 * player's RayCaster hit lands on this collider or, if it need not be seen, when the player enters
 * its trigger. OnGUI draws it in 1920x1080 coordinates scaled to the screen, sliding between
 * startY and endY with alpha from fade. The coroutines drive fade and the readiness flags, and
 * OnDestroy removes the alert from the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class PlayerAlert : MonoBehaviour
{
	public Texture2D texture;
	public bool takesInput;
	public string removalKey;
	public int waitToStart;
	public int guiTime;
	public float fade;
	public float fadeInRate;
	public float fadeOutRate;
	public float fadeInTime;
	public float fadeOutTime;
	public int xPosition;
	public int startY;
	public int endY;
	public bool needsToBeSeen;
	public bool removeable;
	public bool complete;
	public float duration;
	private float startTime;
	public bool readyForLerpIn;
	public bool readyForLerpOut;
	private RaycastHit hit;
	private UnityEngine.Component alertManager;
	public bool enqueued;
	public Vector3 scale;
	public bool resolveAlert;
	public bool repeatable;
	private GameObject playerController;

	public PlayerAlert() {
		removalKey = "e";
		guiTime = 2;
		fadeInRate = 0.2f;
		fadeOutRate = 0.2f;
		fadeInTime = 1;
		fadeOutTime = 1;
		xPosition = 520;
		startY = 830;
		endY = 820;
		duration = 1f;
	}

	public virtual void Start() {
		// Maps the 1920x1080 layout to the real screen: at 1280x720 both axes scale by about
		// 0.667, so xPosition 520 lands near 347.
		scale.x = Screen.width / 1920f;
		scale.y = Screen.height / 1080f;
		scale.z = 1;
		readyForLerpIn = true;
		readyForLerpOut = false;
		startTime = Time.time;
		playerController = GameObject.FindGameObjectWithTag("Player");
		alertManager = ((AlertManager)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(AlertManager)));
	}

	public virtual void Update() {
		// Lets a repeatable alert become active again; enqueued is left as it is.
		if (complete && repeatable) {
			complete = false;
			resolveAlert = false;
		}
		if (needsToBeSeen && !complete && !enqueued) {
			// The hit field is read by late-bound lookup, and the enqueued flag keeps the alert
			// from being added to alertList twice.
			hit = (RaycastHit)UnityScript.Lang.UnityRuntimeServices.GetProperty(GameObject.FindGameObjectWithTag("Player").GetComponent("RayCaster"), "hit");
			if ((hit.collider != null) && (hit.collider == collider)) {
				UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(alertManager, "alertList"), "Add", new object[] { this }, typeof(MonoBehaviour));
				enqueued = true;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider c) {
		// Only the object found in Start counts, and only while the alert is not fully faded in.
		if (enabled && (fade != 1) && !complete && !enqueued && !needsToBeSeen && (c.gameObject == playerController)) {
			UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(alertManager, "alertList"), "Add", new object[] { this }, typeof(MonoBehaviour));
			enqueued = true;
		}
	}

	public virtual void OnGUI() {
		GUI.depth = 0;
		if (!complete) {
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
			var normalizedTime = ((Time.time - startTime) / duration);
			// Lerp clamps its factor, so with startY 830, endY 820 and duration 1 the label sits
			// at 825 after 0.5 s and stays at 820 from 1 s on.
			var lerpedEndY = Mathf.Lerp(startY, endY, normalizedTime);
			var guiColor = GUI.color;
			guiColor.a = fade;
			GUI.color = guiColor;
			GUI.Label(new Rect(xPosition, lerpedEndY, texture.width, texture.height), texture);
		}
	}

	public virtual IEnumerator FadeInCoroutine() {
		yield return new WaitForSeconds(waitToStart);
		// Restarts the slide once the waitToStart delay is over.
		startTime = Time.time;
		readyForLerpIn = false;
		{
			float time = 0;
			while (time < fadeInTime) {
				yield return null;
				// With rate 0.2, fade passes 1 after 0.2 s and keeps rising until fadeInTime ends;
				// the assignment after the loop pins it to exactly 1.
				fade += Time.deltaTime / fadeInRate;
				time += Time.deltaTime;
			}
		}
		fade = 1;
		readyForLerpOut = true;
	}

	public virtual IEnumerator FadeOutCoroutine() {
		{
			// Swapping the ends makes OnGUI slide back the other way while fading out.
			var holder = startY;
			startY = endY;
			endY = holder;
		}
		startTime = Time.time;
		{
			// Counting from 20 to 20 + fadeOutTime gives a loop of fadeOutTime seconds.
			float time = 20;
			while (time < (20 + fadeOutTime)) {
				yield return null;
				fade -= Time.deltaTime / fadeOutRate;
				time += Time.deltaTime;
			}
		}
		fade = 0;
		readyForLerpIn = true;
		resolveAlert = true;
		// Swaps the ends back so a repeat slides in the original direction.
		var holder2 = startY;
		startY = endY;
		endY = holder2;
	}

	public virtual void OnDestroy() {
		complete = true;
		UnityScript.Lang.UnityRuntimeServices.Invoke(UnityScript.Lang.UnityRuntimeServices.GetProperty(alertManager, "alertList"), "Remove", new object[] { this }, typeof(MonoBehaviour));
		// Also clears the manager's currentAlertStarted flag so it is not left set for this alert.
		Boo.Lang.Runtime.RuntimeServices.SetProperty(alertManager, "currentAlertStarted", false);
		enqueued = false;
	}

	public virtual IEnumerator GuiDisplayTimer() {
		readyForLerpOut = false;
		// Holds the alert at full visibility for guiTime seconds before the fade-out starts.
		yield return new WaitForSeconds(guiTime);
		StartCoroutine_Auto(FadeOutCoroutine());
	}
}
