/*
 * Drives the third level's flood sequence and its exit. Touching WaterRiseTrigger shakes the
 * camera, raises the letterbox bars and sets doOnce. From then on, while check is false, Update
 * starts a WaterScene pass every frame, and the chaseState steps run in order: fountains on, a
 * turn toward the waterfall, a walk forward, a look up and back down, the start of the water rise
 * and the return of control. WaterRise likewise runs every frame once waterRise is set. The fade,
 * bars and exit to the fourth level work as in the level-two script, sharing blackAlpha and topPos
 * with OnGUI.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level3Triggers : MonoBehaviour {

	
	public bool waterRise;
	public GameObject water;
	/// <summary>
	/// start and end bound the water's rise: end lies 45 units above where the water sits at Start.
	/// </summary>
	private Vector3 start;
 	private Vector3 end;
	 /// <summary>
	 /// Counts WaterRise calls and feeds the lerp, so it sets how far the water has risen.
	 /// </summary>
	 private int percent;
	 
	 public bool doOnce;
	 
	 public GameObject fountain1;
	 public GameObject fountain2;
	 public GameObject fountain3;
	 public GameObject fountain4;
	 public GameObject fountain5;
	 
	 public GameObject waterfall1;

	 public  Texture blackLayer; //Black layer that  fades in on start
	
	private float blackAlpha =1;
	
	private bool endOfLevel;
	
	private int chaseState;
	
	private int speed;
	
	private bool barsUp;
	
	private float topPos;

	private GameObject snow;

	public AudioSource waterMusic;
	public AudioClip waterFall;

	/// <summary>
	/// When true, WaterScene moves through its states without the camera turns and moves, and at
	/// the end it returns the player to the saved checkpoint.
	/// </summary>
	public bool check;

	// Use this for initialization
	public void Start () {
		waterRise = false;
		doOnce = false;
		start = water.transform.position;
		end = new Vector3(water.transform.position.x,water.transform.position.y + 45,water.transform.position.z);
		percent = 0;

		snow = GameObject.Find("Level3Snow");

		fountain1.particleEmitter.emit = false;
		fountain2.particleEmitter.emit = false;
		fountain3.particleEmitter.emit = false;
		fountain4.particleEmitter.emit = false;
		fountain5.particleEmitter.emit = false;
		waterfall1.particleEmitter.emit = false;
	}
	
	// Update is called once per frame
	public void Update () {

		if (waterRise) {
			StartCoroutine(WaterRise());
		}
		if (blackAlpha > 0 && !endOfLevel) { //Fade the black in
			blackAlpha -=0.02f;
		}
		if (endOfLevel) {
			// Fading stops once the screen is fully black; FadeToBlack loads the next scene when
			// it gets there.
			if (blackAlpha < 1f) {
				FadeToBlack();
			}
		}
		if (Input.GetKeyDown(KeyCode.C)) {
			Camera.main.GetComponent<CameraBob>().enabled = true;
			GetComponent<MouseLook>().enabled = true;
			Camera.main.GetComponent<MouseLook>().enabled = true;
			gameObject.GetComponent<CharacterMotor>().canControl = true;
		}

		if (check == false && doOnce) {
			StartCoroutine(WaterScene());
		}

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
	
	public void OnTriggerEnter(Collider hit) {
		if (hit.gameObject.name == "WaterRiseTrigger") {
			if (doOnce == false) {
				Camera.main.GetComponent<CameraShake>().Shake(0.07f, 0.0008f);
				doOnce = true;
				barsUp = true;
			}
		}
		if (hit.gameObject.tag == "Trigger" && hit.gameObject.name == "Level 4") {
			PlayerPrefs.SetInt("Died", 0);
			PlayerPrefs.SetFloat("HeatLevel", gameObject.GetComponent<HeatManagement>().heatLevel);
			endOfLevel = true;
		}
	}
	
	public IEnumerator WaterRise () {
		percent++;
		// The lerp factor grows by 0.00137 per call, so the water climbs about 0.062 units per
		// frame. It reaches end on the 730th call, where the factor first exceeds 1 and Lerp
		// clamps it.
		water.transform.position = Vector3.Lerp(start, end, (percent/100f)*0.137f);
		if (water.transform.position == end) {

			fountain1.particleEmitter.emit = false;
			fountain2.particleEmitter.emit = false;
			fountain3.particleEmitter.emit = false;
			fountain4.particleEmitter.emit = false;
			fountain5.particleEmitter.emit = false;
			waterfall1.particleEmitter.emit = false;

			waterMusic.Stop();

			// Each frame after end is reached starts another call, which stops the emitters and
			// music again and then stops this object's audio 0.6 s later.
			yield return new WaitForSeconds(0.6f);
			audio.Stop();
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
	
	//Fade to black
	public void FadeToBlack () {
		blackAlpha +=0.02f;
		if (blackAlpha >= 1) {
			Application.LoadLevel("Level4RealNoSeriouslyThisOneIsIt");
		}
	}

	public IEnumerator WaterScene () {
		if (chaseState == 0) {
			speed ++;
			if (check == false) {
				Camera.main.GetComponent<CameraBob>().enabled = false;
				GetComponent<MouseLook>().enabled = false;
				Camera.main.GetComponent<MouseLook>().enabled = false;
				gameObject.GetComponent<CharacterMotor>().canControl = false;
			}

			snow.particleSystem.enableEmission = false;
			

			fountain1.particleEmitter.emit = true;
			fountain2.particleEmitter.emit = true;
			fountain3.particleEmitter.emit = true;
			fountain4.particleEmitter.emit = true;
			fountain5.particleEmitter.emit = true;

			waterfall1.particleEmitter.emit = true;
			
			// Here speed counts passes, so after 60 frames of fountains the scene moves on and the
			// waterfall clip plays.
			if (speed > 59) {
				if (check == false) {
					Camera.main.GetComponent<CameraBob>().enabled = true;
					GetComponent<MouseLook>().enabled = true;
					Camera.main.GetComponent<MouseLook>().enabled = true;
					gameObject.GetComponent<CharacterMotor>().canControl = true;

					Camera.main.GetComponent<CameraBob>().enabled = false;
					GetComponent<MouseLook>().enabled = false;
					Camera.main.GetComponent<MouseLook>().enabled = false;
					gameObject.GetComponent<CharacterMotor>().canControl = false;
				}
				chaseState = 1;
				audio.clip = waterFall; // playes a sound
				audio.volume = 2f;
				audio.Play();
				
			}
		}
		if (chaseState == 1) {
			speed++;
			if (!waterMusic.isPlaying)
				waterMusic.Play();
			if (check == false) {
				// Yaw turns toward 85 degrees at speed*3 degrees per second, speeding up each
				// pass, while the player edges 0.05 units along x per frame up to 104.
				var angle = Mathf.MoveTowardsAngle(transform.eulerAngles.y, 85, speed*3*Time.deltaTime);
				transform.eulerAngles = new Vector3(0, angle, 0);
				if (transform.position.x < 104) {
					transform.position = gameObject.transform.position + new Vector3(0.05f,0,0);
				}
			}
			// Quaternion y of the target yaw, within float rounding; check skips the wait.
			if (Mathf.Abs(transform.rotation.y - 0.6755903f) < 0.00001f || check == true) {
				chaseState = 2;
			}
		}
		if (chaseState == 2) {
			speed = 0;
			if (check == false) {
				if (transform.position.z > -84) {
					transform.position = gameObject.transform.position + new Vector3(0,0,-0.1f);
				}
				if (transform.position.x < 104) {
					transform.position = gameObject.transform.position + new Vector3(0.05f,0,0);
				}
			}
			// Both limits must be met: z falls to -84 by 0.1 per frame and x rises to 104 by 0.05.
			if (transform.position.z <= -84 && transform.position.x >= 104 || check == true) {
				chaseState = 3;
			}
		}
		if (chaseState == 3) {
			speed ++;
			if (check == false) {
				// 280 equals -80 degrees, so MoveTowardsAngle takes the short way round, through
				// zero.
				var angle = Mathf.MoveTowardsAngle(transform.eulerAngles.x, 280, speed*3*Time.deltaTime);
				transform.eulerAngles = new Vector3(angle, 85, 0);
			}
			if (transform.rotation.x >= 0.473f || check == true) {
				yield return new WaitForSeconds(0.5f);
				// The passes that started during the pause end here once the first has moved on.
				if (chaseState != 3) yield break;
				chaseState = 4;
				speed = 0;
			}
		}
		if (chaseState == 4) {
			speed ++;
			if (check == false) {
				var angle = Mathf.MoveTowardsAngle(transform.eulerAngles.x, 25, speed*5*Time.deltaTime);
				transform.eulerAngles = new Vector3(angle, 85, 0);
				// A pass ends early while the pitch lies outside 24 to 40 degrees, so this state
				// holds until the pitch settles near 25.
				if (transform.eulerAngles.x < 24) {
					yield break;
				}
				if (transform.eulerAngles.x >= 40) {
					yield break;
				}
				speed = 0;
				waterRise = true;
				// waterRise is set on the first pass in range, and the state then waits until the
				// water is above height 3.
				if (water.transform.position.y <= 3) {
					yield break;
				}
			}
			chaseState = 5;
		}
		if (chaseState == 5) {
			speed ++;
			var yaw = Mathf.MoveTowardsAngle(transform.eulerAngles.y, 0, speed*8*Time.deltaTime);
			var pitch = Mathf.MoveTowardsAngle(transform.eulerAngles.x, 0, speed*8*Time.deltaTime);
			// The turn stops on the first pass that finds the yaw already below 1 degree; that
			// pass applies no further step.
			if (transform.eulerAngles.y < 1 || check == true) {
				chaseState = 6;
			} else {
				transform.eulerAngles = new Vector3(pitch, yaw, 0);
			}
			barsUp = false;
		}
		if (chaseState == 6) {
			Camera.main.GetComponent<CameraBob>().enabled = true;
			GetComponent<MouseLook>().enabled = true;
			Camera.main.GetComponent<MouseLook>().enabled = true;
			gameObject.GetComponent<CharacterMotor>().canControl = true;
			chaseState = 7;
			// On the check path, the player and camera return to the saved checkpoint with only
			// yaw and pitch restored, as Level3Manager does.
			if (check == true) {
				GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerX"),PlayerPrefs.GetFloat("PlayerY"),PlayerPrefs.GetFloat("PlayerZ"));
				float savedRotY = PlayerPrefs.GetFloat("PlayerRotY");
				Quaternion playerRotation = GameObject.FindGameObjectWithTag("Player").transform.rotation;
				playerRotation = Quaternion.Euler(playerRotation.eulerAngles.x, savedRotY, playerRotation.eulerAngles.z);
				GameObject.FindGameObjectWithTag("Player").transform.rotation = playerRotation;
				float savedRotX = PlayerPrefs.GetFloat("PlayerRotX");
				Quaternion cameraRotation = Camera.main.transform.rotation;
				cameraRotation = Quaternion.Euler(savedRotX, cameraRotation.eulerAngles.y, cameraRotation.eulerAngles.z);
				Camera.main.transform.rotation = cameraRotation;
			}
			// chaseState 7 matches no branch, so later passes do nothing.
			check = false;
		}

	}
}
