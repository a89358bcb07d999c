using System;
using UnityEngine;

[Serializable]
public class glowFlicker : MonoBehaviour
{
	public float timeOn;
	public float timeOff;
	private int changeTime;
	
	public glowFlicker ()
	{
		timeOn = 0.5f;
		timeOff = 0.1f;
	}
	
	public virtual void Start()
	{
		((Light)this.GetComponent(typeof(Light))).enabled = true;
		// The next toggle time is truncated to whole seconds by the int cast. With timeOn 0.5 and
		// Time.time 3.2, the sum is 3.2 + 0.5 + r with r in [-0.5, 0.5], which lands on 3 or 4.
		changeTime = (int)((Time.time + timeOn) + UnityEngine.Random.Range(-1 * timeOn, timeOn));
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
				changeTime = (int)((Time.time + timeOn) + UnityEngine.Random.Range(-1 * timeOn, timeOn));
			}
			else
			{
				this.gameObject.renderer.materials[1].color = Color.gray;
				// timeOff 0.1 plus a jitter of at most 0.1 is lost to the int cast, so off periods
				// usually end on the next frame after the whole second passes.
				changeTime = (int)((Time.time + timeOff) + UnityEngine.Random.Range(-1 * timeOff, timeOff));
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
