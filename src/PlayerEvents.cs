/*
 * Handles the player's object carrying and HUD. Start caches the menu state manager, whose
 * resolution matrix OnGUI applies. While a weapon-tagged trigger is touched, left click attaches
 * it to the camera and right click releases it. Update counts visibleFuel down each frame, and
 * OnGUI shows the saved fuel as icons while that count is positive.
 */
using UnityEngine;

public class PlayerEvents : MonoBehaviour {
	
	public bool pickingUp; // Can be used in the future to determine whether or not character is picking up objects.
	public GameObject fps;
	public bool lighter = false;
	public GameObject lighterObj;
	private GameObject l;
	public Texture crosshairs;
	public int visibleFuel;
	public Texture fuelIcon;
	public Texture vignette;
	public bool full = false;
	
	private menustatemanager stateManager;
	
	void Start() {
		Screen.showCursor = false;
		// The manager comes from the Player-tagged object, not this one, and OnGUI uses it on
		// every call, so that object needs a menustatemanager.
		stateManager = (menustatemanager)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(menustatemanager));
		Application.targetFrameRate = 60;
	}
	void OnTriggerStay(Collider hit) { // For Picking up objects
		if (hit.gameObject.tag == "weapon") {
			// Pick up object
			if (Input.GetMouseButtonDown(0)) {
				hit.transform.parent = Camera.main.transform;
				// Each Euler axis is set through a copy because localEulerAngles is a struct. The
				// net result is no pitch or roll, and yaw matching the camera's local yaw.
				Vector3 rotation = hit.transform.localEulerAngles;
				rotation.x = 0;
				hit.transform.localEulerAngles = rotation;
				rotation = hit.transform.localEulerAngles;
				rotation.y = Camera.main.transform.localEulerAngles.y;
				hit.transform.localEulerAngles = rotation;
				rotation = hit.transform.localEulerAngles;
				rotation.z = 0;
				hit.transform.localEulerAngles = rotation;
				// Offsets from the camera's local position are 0.8 right, 1 ahead and 1.6 down, so
				// a camera at (0, 1.6, 0) gives (0.8, 0, 1).
				Vector3 position = hit.transform.localPosition;
				position.x = Camera.main.transform.localPosition.x + 0.8f;
				hit.transform.localPosition = position;
				position = hit.transform.localPosition;
				position.z = Camera.main.transform.localPosition.z + 1;
				hit.transform.localPosition = position;
				position = hit.transform.localPosition;
				position.y = Camera.main.transform.localPosition.y - 1.6f;
				hit.transform.localPosition = position;
				Destroy(hit.transform.GetChild(0).gameObject.GetComponent("Rigidbody"));
			}
			
			// Drop object
			if (Input.GetMouseButtonDown(1)) {
				// Only a parented object is released, and the restored Rigidbody lets physics move
				// it again.
				if (hit.transform.parent) {
					hit.transform.parent = null;
					hit.transform.GetChild(0).gameObject.AddComponent("Rigidbody");
				}
			}
		}
	}
	
	public void destroyLighter() {
		if (lighter == true) {
			lighter = false;
			Destroy(l);
		}
	}

	// Update is called once per frame
	
	void Update () {
		// Tab or joystick button 4 toggles the display: a positive count goes to 0 and anything
		// else to 150, giving about 150 frames of icons.
		if (Input.GetKeyDown("tab") || Input.GetKeyDown(KeyCode.JoystickButton4))
			visibleFuel = (visibleFuel > 0 ? 0 : 150);
		if ((full == true) && (visibleFuel < 0))
			full = false;
		visibleFuel = visibleFuel - 1;
			
	}
	
	void OnCollisionStay(Collision hit) {

	}

	void OnTriggerEnter(Collider hit) {

		
	}
	void OnGUI () {
		GUI.matrix = stateManager.ResolutionTransformMatrix;
		GUI.depth = 3;
		GUI.color = new Color (1f, 1f, 1f, .25f);
		if (PlayerPrefs.GetString("Level") == "Level1Real"){
			// On Level1Real the crosshair waits until this object's openCamera count passes 1400.
			if (((openCamera)this.GetComponent("openCamera")).count > 1400)
				GUI.DrawTexture(new Rect(939, 522, 42, 36), crosshairs);
		}
		else
			GUI.DrawTexture(new Rect(939, 522, 42, 36), crosshairs);
		
		GUI.DrawTexture(new Rect(0, 0, 1920, 1080), vignette);
		if (visibleFuel > 0) {
			// Icons are white when the Player's HeatManagement state is 4 and black otherwise,
			// with full overriding both as red.
			if (((HeatManagement)GameObject.FindGameObjectWithTag("Player").GetComponent("HeatManagement")).state == 4)
				GUI.color = new Color (1f, 1f, 1f, 1);
			else
				GUI.color = new Color (0, 0, 0, 1);
			if (full == true)
				GUI.color = new Color (1, 0, 0, 1);
			int fuel = PlayerPrefs.GetInt("Fuel");
			if (fuel == 0)
				return;
			// Each unit of fuel adds an icon 115.2 further right from x 1420.8, so 3 fuel draws
			// icons at 1420.8, 1536 and 1651.2; values above 4 draw none.
			if (fuel == 1)
				GUI.DrawTexture(new Rect(1420.8f, 918, 73, 100), fuelIcon);
			else if (fuel == 2) {
				GUI.DrawTexture(new Rect(1420.8f, 918, 73, 100), fuelIcon);
				GUI.DrawTexture(new Rect(1420.8f + 115.2f, 918, 73, 100), fuelIcon);
			}
			else if (fuel == 3) {
				GUI.DrawTexture(new Rect(1420.8f, 918, 73, 100), fuelIcon);
				GUI.DrawTexture(new Rect(1420.8f + 115.2f, 918, 73, 100), fuelIcon);
				GUI.DrawTexture(new Rect(1420.8f + 115.2f + 115.2f, 918, 73, 100), fuelIcon);
			}
			else if (fuel == 4) {
				GUI.DrawTexture(new Rect(1420.8f, 918, 73, 100), fuelIcon);
				GUI.DrawTexture(new Rect(1420.8f + 115.2f, 918, 73, 100), fuelIcon);
				GUI.DrawTexture(new Rect(1420.8f + 115.2f + 115.2f, 918, 73, 100), fuelIcon);
				GUI.DrawTexture(new Rect(1420.8f + 115.2f + 115.2f + 115.2f, 918, 73, 100), fuelIcon);
			}
		}
	}
}
