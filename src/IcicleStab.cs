using UnityEngine;

[System.Serializable]
public class IcicleStab : MonoBehaviour
{
	public int state;
	public Vector3 endPos;
	public Vector3 startPos;
	public float change = 1;
	public float percent;
	private float startTime;
	public bool played;
	
	private Vector3 currPos;
	
	public virtual void Start ()
	{
		startPos = transform.position;
	}
	
	public virtual void Update ()
	{
	    if (state == 1)
	    {
			if (percent < 100)
				percent += change;
			gameObject.transform.position = Vector3.Lerp (startPos, endPos, percent/100);
			
			// Random.Range with ints leaves out the upper bound, so each frame has a 10 in 100
			// chance. The sound plays on the first frame that passes.
			if (Random.Range (0, 100) < 10 && !played)
			{
				audio.Play ();
				played = true;
			}
	    }
	    else if (state == 2)
	    {
			if (percent < 100)
				percent += 2 * change;
			gameObject.transform.position = Vector3.Lerp (currPos, startPos, percent/100);
		}
		
		if (Input.GetKeyDown (KeyCode.I))
			StartStab ();
		
		if (Input.GetKeyDown ("p"))
			Reset ();
		if (Input.GetKeyDown ("q"))
			StartStab ();
	}
	
	public virtual void StartStab ()
	{
	    startTime = Time.time;
		state = 1;
		// A new stab starts from the top, with its sound, after a Reset has brought it back.
		percent = 0;
		played = false;
	}
	
	public virtual void Reset ()
	{
		currPos = gameObject.transform.position;
		state = 2;
		percent = 0;
	}
	
}
