/*
 * Grows or shrinks one icicle along a sine curve in coarse steps, waiting a few random frames per
 * step, then plays its particle system.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class ScalingIce : MonoBehaviour{
	
	private float result;
	private int counter;
private float scale;
private float scaleFactor;
public float orignalScale;
	public void Start () {
		
		// orignalScale is read as a sine: 1 gives scale 90°, so PulseIn steps through 0°, 44°, 88°
		// and PulseOut steps down by 90/6 − 1 = 14°.
		scale = (Mathf.Asin(orignalScale) * Mathf.Rad2Deg);
		scaleFactor = (scale/6) - 1;
		
	}
	
	public IEnumerator PulseIn() {
		float deg = 0;
		while(deg < scale) {
       result = Mathf.Sin(deg * Mathf.Deg2Rad);
	  if(result >= 0) {
		
		counter = 0;
			while(counter < Random.Range(5,10)){
	yield return null;
	counter ++;
		}
		transform.localScale = new Vector3(result, result, result);}
		else{
			transform.localScale = Vector3.zero;
			break;
			
		}
		deg += 44;

		}
		particleSystem.Play();
	}
	
	public IEnumerator PulseOut() {
		
		float deg = scale;
		while(deg > 0) {
       result = Mathf.Sin(deg * Mathf.Deg2Rad);
		counter = 0;
		while(counter < Random.Range(2,5)){
			
	yield return null;
	counter ++;
		}
		transform.localScale = new Vector3(result, result, result);
		deg -= (scaleFactor);
		}
		transform.localScale = Vector3.zero;
		
		particleSystem.Play();
	}
	
	
	// Update is called once per frame
	public void Update () {
		
	}
	
}
