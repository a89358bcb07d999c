/*
 * Plays an opening camera sequence timed by a frame counter and blocks player control until it
 * ends. Each Update applies the rotation for the current frame range and steps the black overlay's
 * fade. It also holds or releases the controls and advances the counter. OnGUI draws the overlay
 * and letterbox bars from the alpha and bar height that Update maintains.
 */
using System;
using UnityEngine;

[Serializable]
public class openCamera : MonoBehaviour
{
	/// <summary>
	/// Frame counter for the intro. It rises by one per Update and stops at 1500, and all timings
	/// below are counted in frames.
	/// </summary>
	public int count;
	private float fog;
	private float blackAlpha;
	private bool barsUp;
	private float topPos;
	public Texture blackLayer;
	
	public openCamera ()
	{
		fog = 0.03f;
		// Alpha 1 means the screen starts fully black.
		blackAlpha = 1;
	}
	
	public virtual void Start()
	{
		barsUp = true;
	}
	
	public virtual void Update()
	{
		CameraPos();
		BlackManager();
		// Before frame 1350 the bob, both mouse looks and character control are switched off on
		// every frame. The body is held at height 2.2 before frame 575 and at 4.9305 from then on.
		if (count < 1350)
		{
			((CameraBob)Camera.main.GetComponent(typeof(CameraBob))).enabled = false;
			((MouseLook)this.GetComponent(typeof(MouseLook))).enabled = false;
			((MouseLook)Camera.main.GetComponent(typeof(MouseLook))).enabled = false;
			((CharacterMotor)this.GetComponent(typeof(CharacterMotor))).canControl = false;
			if ((count < 575))
			{
				Vector3 position = transform.position;
				position.y = (2.2f);
				transform.position = position;
			}
			else
			{
				Vector3 position = transform.position;
				position.y = (4.9305f);
				transform.position = position;
			}
		}
		// Control comes back only on the exact frame 1350.
		if (count == 1350)
		{
			((CameraBob)Camera.main.GetComponent(typeof(CameraBob))).enabled = true;
			((MouseLook)this.GetComponent(typeof(MouseLook))).enabled = true;
			((MouseLook)Camera.main.GetComponent(typeof(MouseLook))).enabled = true;
			((CharacterMotor)this.GetComponent(typeof(CharacterMotor))).canControl = true;
		}
		if (count < 1500)
		{
			count++;
		}
		if (Input.GetKey("space"))
		{
			// The counter has already been incremented, so holding space pins it at 1349. The
			// first frame after release runs at 1350, which resets the rotation and restores
			// control.
			if (count < 1351)
			{
				count = 1349;
			}
		}
		if (barsUp)
		{
			// Bars grow 5 pixels a frame up to an integer eighth of the screen height; 1080 pixels
			// gives 135, reached in 27 frames. As multiples of 5, they shrink back to exactly 0
			// once frame 1425 lowers them.
			if (topPos < (Screen.height / 8))
			{
				topPos += 5;
			}
		}
		else if (topPos > 0)
		{
			topPos -= 5;
		}
	}
	
	public virtual void CameraPos()
	{
		if (count > 0 && count <= 150)
		{
			// Rates are degrees per second scaled by deltaTime, but they are computed in integers
			// before the cast, so they truncate: at count 75, -25*75/150 is -12.5 and becomes -12.
			transform.Rotate((Vector3.right * Time.deltaTime) * (float)((-25 * count) / 150), Space.Self);
		}
		if (count > 150 && count <= 300)
		{
			transform.Rotate((Vector3.right * Time.deltaTime) * (float)((-20 * (300 - count)) / 150), Space.Self);
		}
		if (count > 300 && count <= 450)
		{
			transform.Rotate((Vector3.right * Time.deltaTime) * (float)((20 * (count - 300)) / 150), Space.Self);
		}
		if (count > 450 && count < 550)
		{
			transform.Rotate((Vector3.right * Time.deltaTime) * (float)((20 * (550 - count)) / 150), Space.Self);
		}
		if (count == 575)
		{
			// Snaps to Euler(90, 0, 0), looking straight down, and discards whatever the earlier
			// rotations left.
			transform.rotation = Quaternion.Euler(90, 0, 0);
		}
		if (count > 575 && count <= 750)
		{
			transform.Rotate((Vector3.right * Time.deltaTime) * (float)((-20 * (count - 575)) / 175), Space.Self);
		}
		if (count > 750 && count <= 925)
		{
			transform.Rotate((Vector3.right * Time.deltaTime) * (float)((-20 * (925 - count)) / 175), Space.Self);
		}
		// This yaw window overlaps the pitch window that ends at 925, so both turns apply from 901
		// to 925. Frames 1226 to 1324 likewise combine yaw with pitch.
		if (count > 900 && count < 975)
		{
			transform.Rotate((Vector3.up * Time.deltaTime) * (float)((-70 * (count - 900)) / 75), Space.Self);
		}
		if (count > 975 && count < 1025)
		{
			transform.Rotate((Vector3.up * Time.deltaTime) * (float)((-45 * (1025 - count)) / 50), Space.Self);
		}
		if (count > 1025 && count < 1175)
		{
			transform.Rotate((Vector3.up * Time.deltaTime) * (float)((65 * (count - 1025)) / 150), Space.Self);
		}
		if (count > 1175 && count < 1225)
		{
			transform.Rotate((Vector3.up * Time.deltaTime) * (float)((45 * (1225 - count)) / 50), Space.Self);
		}
		if (count > 1225 && count < 1275)
		{
			transform.Rotate((Vector3.up * Time.deltaTime) * (float)((-70 * (count - 1225)) / 50), Space.Self);
		}
		if (count > 1275 && count < 1325)
		{
			transform.Rotate((Vector3.up * Time.deltaTime) * (float)((-45 * (1325 - count)) / 50), Space.Self);
		}
		if (count > 1225 && count < 1325)
		{
			transform.Rotate((Vector3.right * Time.deltaTime) * (float)((-25 * (count - 1225)) / 100), Space.Self);
		}
		if (count == 1350)
		{
			transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		if (count == 1425)
		{
			barsUp = false;
		}
	}
	
	public virtual void OnGUI()
	{
		// The full-screen layer uses blackAlpha as its opacity, and the bars are drawn over it
		// fully opaque.
		GUI.color = new Color(1, 1, 1, blackAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackLayer);
		if (barsUp || topPos > 0)
		{
			GUI.color = new Color(1, 1, 1, 1);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, topPos), blackLayer);
			GUI.DrawTexture(new Rect(0, (Screen.height - topPos), Screen.width, Screen.height), blackLayer);
		}
	}
	
	public virtual void BlackManager()
	{
		// Alpha changes only on even frames, so 0.01 steps take about 200 frames to fade between 0
		// and 1, and 0.02 steps about 100.
		if (count % 2 == 0)
		{
			if (count < 300 && !(blackAlpha <= 0))
			{
				blackAlpha -= 0.01f;
			}
			if (count > 350 && !(blackAlpha >= 1) && count < 574)
			{
				blackAlpha += 0.02f;
			}
			if (count > 575 && !(blackAlpha <= 0) && count < 1000)
			{
				blackAlpha -= 0.01f;
			}
			if (count > 1225 && !(blackAlpha >= 1) && count < 1350)
			{
				blackAlpha += 0.02f;
			}
			if (count > 1350 && count < 1700 && !(blackAlpha < 0))
			{
				blackAlpha -= 0.02f;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
