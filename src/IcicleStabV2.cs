/*
 * Works like IcicleStab, except the icicle rises into the spot where it was placed. Start stores
 * the placed position as endPos, then moves the object 66 units along its local down axis and
 * records that as startPos. State 1 lerps it up, Reset brings it back down at double speed, and
 * keys I, q and p trigger these by hand.
 */
using UnityEngine;

[System.Serializable]
public class IcicleStabV2 : MonoBehaviour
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
		endPos = transform.position;
		// Translate defaults to local space, so "down" follows the object's rotation.
		transform.Translate (Vector3.down * 66);
		startPos = transform.position;
	}
	
	public virtual void Update ()
	{
	    if (state == 1)
	    {
			if (percent < 100)
				percent += change;
			// Lerp clamps t, so if change doesn't divide 100 evenly and percent overshoots, the
			// icicle still stops at endPos.
			gameObject.transform.position = Vector3.Lerp (startPos, endPos, percent/100);
			
			// Random.Range with ints gives 0 to 99 here, so each frame has a 10% chance to play
			// the sound once.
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
