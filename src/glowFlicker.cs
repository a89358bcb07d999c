using System;
using UnityEngine;

[Serializable]
public class glowFlicker : MonoBehaviour
{
	public float timeOn;
	public float timeOff;
	private float changeTime;
	
	public glowFlicker ()
	{
		timeOn = 0.5f;
		timeOff = 0.1f;
	}
	
	public virtual void Start()
	{
		((Light)this.GetComponent(typeof(Light))).enabled = true;
		// The next toggle comes timeOn seconds later, give or take up to timeOn: with timeOn 0.5 and
		// Time.time 3.2 it lands between 3.2 and 4.2.
		changeTime = (Time.time + timeOn) + UnityEngine.Random.Range(-1 * timeOn, timeOn);
	}
	
	public virtual void Update()
	{
		if ((Time.time > changeTime))
		{
			((Light)this.GetComponent(typeof(Light))).enabled = !((Light)this.GetComponent(typeof(Light))).enabled;
			if (((Light)this.GetComponent(typeof(Light))).enabled)
			{
				// Materials[1] is the glow material, so the renderer needs at least two materials.
				// Its color follows the light: white when on, gray when off.
				this.gameObject.renderer.materials[1].color = Color.white;
				changeTime = (Time.time + timeOn) + UnityEngine.Random.Range(-1 * timeOn, timeOn);
			}
			else
			{
				this.gameObject.renderer.materials[1].color = Color.gray;
				// Off periods last timeOff, give or take up to timeOff: 0 to 0.2 s by default.
				changeTime = (Time.time + timeOff) + UnityEngine.Random.Range(-1 * timeOff, timeOff);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
