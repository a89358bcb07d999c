/*
 * Runs the second level's scripted events, which start when the player's collider touches named
 * volumes tagged Trigger. The events are a falling catwalk with sound cues and heavier gravity, a
 * forced look-back camera turn with letterbox bars, and the exit to the next level. Update handles
 * the per-frame parts: the screen fade, the bar height and restarting LookBack. OnGUI draws the
 * fade and bars from the shared blackAlpha and topPos fields. At the exit, the heat level and a
 * Died value of 0 go into PlayerPrefs, and endOfLevel makes Update call FadeToBlack until the next
 * scene loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level2Triggers : MonoBehaviour {

	public GameObject[] fallingObjs;
	public bool catwalk;

	public  Texture blackLayer; //Black layer that  fades in on start
	
	public GameObject soundEmitter;
	public AudioClip nextSound;
	public AudioClip finalSound;
	
	/// <summary>
	/// Starts at 1 so the screen opens fully black; Update lowers it by 0.02 per frame, clear after
	/// 50 frames, and FadeToBlack raises it again.
	/// </summary>
	private float blackAlpha =1;
	
	/// <summary>
	/// 0 before the look-back, 1 while it runs, 2 once it has finished; only 0 lets the trigger
	/// start it.
	/// </summary>
	private int lookBack;
	
	private bool endOfLevel;
	
	private int lbState;
	
	public GameObject camera;
	
	public int speed;
	
	private bool barsUp;
	
	private float topPos;

	public void Update () {
		if (blackAlpha > 0 && endOfLevel == false) { //Fade the black in
			blackAlpha -=0.02f;
		}
		if (endOfLevel) {
			FadeToBlack();
		}
		// While lookBack stays 1, a new LookBack coroutine starts every frame; each one advances
		// lbState by one step, so the sequence is driven per frame. The end sets lookBack to 2.
		if (lookBack==1) {
			StartCoroutine(LookBack());
		}
		if(Input.GetKeyDown("l")){
			lookBack = 1;
		}
		if (Input.GetKeyDown("h")) {
			barsUp = !barsUp;
		}
		// The bars slide 5 pixels per frame up to an eighth of the screen height; on a 720-pixel
		// screen the limit is 90, reached in 18 frames.
		if (barsUp) {
			if (topPos < Screen.height/8) {
			topPos += 5;
			}
		} else if (!barsUp) {
			if (topPos > 0) {
			topPos -=5;
			}
		}
	}

	public IEnumerator OnTriggerEnter (Collider collision) {
		if (collision.gameObject.tag == "Trigger") { //check that it's the player that's colliding with it
			// The catwalk flag makes this fire once: the first clip plays, the clip is swapped
			// after 1.1 s and played after another 1.1 s, and then the objects get rigidbodies and
			// fall.
			if (collision.gameObject.name == "CatwalkFall" && catwalk == false) {
				catwalk = true;
				soundEmitter.audio.Play();
				yield return new WaitForSeconds(1.1f);
				soundEmitter.audio.clip = nextSound;
				yield return new WaitForSeconds(1.1f);
				soundEmitter.audio.Play();
				for (int i=0; i<fallingObjs.Length; i++) {
				fallingObjs[i].AddComponent("Rigidbody");
				fallingObjs[i].GetComponent<Rigidbody>().mass=10f;
				fallingObjs[i].GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
				}
				// Physics.gravity is global, so every rigidbody falls faster during the 1.5 s
				// before it is set back.
				Physics.gravity = new Vector3(0,-18,0);
				yield return new WaitForSeconds(1.5f);
				soundEmitter.audio.clip = finalSound;
				soundEmitter.audio.Play();
				Physics.gravity = new Vector3(0,-9.81f,0);
			}
			if (collision.gameObject.name == "lookBackTrigger") {
				if (lookBack == 0) {
					Camera.main.GetComponent<CameraShake>().Shake(0.03f, 0f);
					lookBack = 1;
					barsUp = true;
				}
			}
			if (collision.gameObject.name == "EndShake") {
				Camera.main.GetComponent<CameraShake>().shake_decay = 1;
			}
			if (collision.gameObject.name == "Level 3") {
				PlayerPrefs.SetInt("Died", 0);
				PlayerPrefs.SetFloat("HeatLevel", gameObject.GetComponent<HeatManagement>().heatLevel);
				endOfLevel = true;
			}
		}
	}

	public void OnGUI () {

		//Black Layer
		GUI.color = new Color(1,1,1,blackAlpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), blackLayer);

		if (barsUp || topPos > 0) {
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(0,0,Screen.width,topPos), blackLayer);
			GUI.DrawTexture(new Rect(0,Screen.height-topPos,Screen.width,Screen.height), blackLayer);
		}
	}

	public IEnumerator LookBack () {
		if (lbState == 0) {
			Camera.main.GetComponent<CameraBob>().enabled = false;
			GetComponent<MouseLook>().enabled = false;
			Camera.main.GetComponent<MouseLook>().enabled = false;
			gameObject.GetComponent<CharacterMotor>().canControl = false;
			yield return new WaitForSeconds(2f);
			// The passes that started during the wait end here once the first has moved on.
			if (lbState != 0) yield break;
			lbState = 1;
		}

		if (lbState == 1) {
			speed ++;
			// The speed grows by one each pass, so the step speed*3*deltaTime accelerates; at
			// speed 10 and 60 fps a pass turns 0.5 degrees.
			var angle = Mathf.MoveTowardsAngle(transform.eulerAngles.y, 90, speed*3*Time.deltaTime);
			transform.eulerAngles = new Vector3(0, angle, 0);
			// The quaternion y value of a 90-degree yaw ends the turn, within float rounding.
			if(Mathf.Abs(transform.rotation.y - 0.7071069f) < 0.00001f) {
				lbState = 2;
			}
		}

		if (lbState == 2) {
			yield return new WaitForSeconds(2f);
			if (lbState != 2) yield break;
			lbState = 3;
		}

		if (lbState == 3) {
			var angle = Mathf.MoveTowardsAngle(transform.eulerAngles.y, 180, 200*Time.deltaTime);
			transform.eulerAngles = new Vector3(0, angle, 0);
			// A quaternion y of 1 means a 180-degree yaw, which ends the second turn.
			if(transform.rotation.y== 1) {
				lbState = 4;
			}
			barsUp = false;
		}


		// Hands control back and sets lookBack to 2, so Update stops starting new passes.
		if(lbState == 4) {
			Camera.main.GetComponent<CameraBob>().enabled = true;
			GetComponent<MouseLook>().enabled = true;
			Camera.main.GetComponent<MouseLook>().enabled = true;
			gameObject.GetComponent<CharacterMotor>().canControl = true;
			lookBack = 2;
		}
	}

	//Fade to black
	public void FadeToBlack () {
		// Adds 0.02 per frame, so going from clear to black takes 50 frames before the scene
		// loads.
		blackAlpha +=0.02f;
		if (blackAlpha >= 1) {
			Application.LoadLevel("Level3Real");
		}
	}
}
