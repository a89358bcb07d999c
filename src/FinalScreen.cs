/*
 * Draws one texture stretched over the whole screen as a GUI box on every OnGUI pass.
 */
using System;
using UnityEngine;

[Serializable]
public class FinalScreen : MonoBehaviour {
	public Texture2D texture;
	private int lowResX;
	private int lowResY;
	private System.Object ResolutionTransformMatrix;
	private Vector3 scale;

	public FinalScreen() {
		lowResX = 1024;
		lowResY = 512;
	}

	public virtual void OnGUI() {
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), this.texture);
	}

	public virtual void Start() {
		// Scale factors compare the screen size with a 1024 by 512 base and feed the TRS matrix
		// built below.
		scale.x = (Screen.width / lowResX);
		scale.y = (Screen.height / lowResY);
		scale.z = 1;
		ResolutionTransformMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, this.scale);
	}

	public virtual void Update() {
	}

	virtual public void Main() {
	}

}
