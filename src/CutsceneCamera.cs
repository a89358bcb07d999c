/*
 * Moves a cutscene camera while EndOfLevelCutscene on the player reports camPos 2. It always looks
 * at the target, slides from its start toward a point 8 units lower and 40 back in z, and the
 * first time it enters that phase it toggles the lighter and plays its audio. In any other phase
 * it snaps back to its start position.
 */
using UnityEngine;

[System.Serializable]
public class CutsceneCamera : MonoBehaviour
{
	public Transform lookat;
	public GameObject player;
	private Vector3 startingPos;
	private Vector3 altStartPos;
	private Vector3 endPos;
	private Vector3 altEndPos;
	private int percent;
	private int audioOnce;
	private Lighter lighter;
	
	public int camCount;
	
	public virtual void Start ()
	{
		startingPos = transform.position;
		endPos = new Vector3 (transform.position.x, transform.position.y - 8, transform.position.z - 40);
		altStartPos = new Vector3 (63.91f, -7.54f, 30.66f);
		altEndPos = new Vector3 (altStartPos.x, altStartPos.y - 8, altStartPos.z - 40);
		percent = 0;
		audioOnce = 0;
		lighter = (Lighter)GameObject.FindGameObjectWithTag ("Lighter").GetComponent(typeof(Lighter));
	}
	
	public virtual void Update ()
	{
	    transform.LookAt (lookat);
	    if (((EndOfLevelCutscene)player.GetComponent ("EndOfLevelCutscene")).camPos == 2)
	    {
	    	// percent counts frames, and the 0.5 factor makes the move take 200 frames. At frame
	    	// 100 the camera is halfway, and Lerp clamps once t passes 1.
	    	transform.position = Vector3.Lerp (startingPos, endPos, (percent/100f)*0.5f);
			percent++;
		    // audioOnce is never cleared, so this block runs only on the first frame camPos is 2
		    // in this scene.
		    if (audioOnce == 0)
		    {
		    	camCount++;
		    	lighter.ChangeDisabled ();
				audio.Play ();
				audioOnce = 1;
		    }
		}
	    else
	    {
	    	transform.position = startingPos;
		    percent = 0;
	    }
	}
}
