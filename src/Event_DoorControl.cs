/*
 * Drives a valve-operated door. The player looks at this valve, found through the main camera's
 * RayCaster hit, and presses a key; the valve spins for valveRotationCounter frames, then the
 * hinge's quaternion y steps toward -0.8 to open. Closing runs in reverse: the hinge swings back
 * to 0 first, then the valve spins the other way. isClosed and isFinished record which end the
 * door rests at and whether a sequence is running, and Update pins the hinge to that end. SlamDoor
 * lets other code shut an open door at once.
 */
using System;
using UnityEngine;

using Boo.Lang.Runtime;

using UnityScript.Lang;
[Serializable]
public class Event_DoorControl : MonoBehaviour
{
    private bool isValveRotating;
    private bool isDoorOpening;
    private bool isDoorClosing;
    private bool isDoorSoundPlaying;
    public AudioClip doorSound;
    public bool isEnabled;
    public int valveRotationCounter;
    public GameObject doorHinge;
    private GameObject door;
    private RaycastHit hit;
    private RayCaster rayCaster;
    private bool physicsControl;
    public bool isSlammed;
    public int counterHolder;
    public bool isClosed;
    public bool isFinished;
    public Event_DoorControl()
    {
        // Both counters default to 180, so a spin at one degree per frame is a half turn.
        this.counterHolder = 180;
        this.isClosed = true;
        this.isFinished = true;
        this.valveRotationCounter = 180;
    }
    public virtual void Start()
    {
        // The door is taken as the third child of the hinge's first child. Its collider is what
        // SlamDoor toggles against the player.
        door = doorHinge.transform.GetChild(0).GetChild(2).gameObject;
        rayCaster = (RayCaster)Camera.main.GetComponent(typeof(RayCaster));
        // The valve's collider and the player's collider are set never to collide with each other.
        Physics.IgnoreCollision(this.collider, GameObject.FindGameObjectWithTag("Player").collider);
        this.audio.playOnAwake = false;
    }
    public virtual void Update()
    {
        // When isEnabled is false no input is read and only the pinning below runs.
        if (this.isEnabled && this.isClosed)
        {
            this.OpenDoorCheck();
        }
        else
        {
            if (this.isEnabled && !this.isClosed)
            {
                this.CloseDoorCheck();
            }
        }
        // Only the quaternion's y is overwritten and x, z, w are kept. 0 and -0.8 are the same
        // closed and open ends the stepping code aims for.
        if (this.isClosed && this.isFinished)
        {
            var closedY = 0;
            Quaternion rotation = doorHinge.transform.rotation;
            rotation.y = closedY;
            doorHinge.transform.rotation = rotation;
        }
        if ((!this.isClosed && this.isFinished))
        {
            var openY = -0.8f;
            Quaternion rotation = doorHinge.transform.rotation;
            rotation.y = openY;
            doorHinge.transform.rotation = rotation;
        }
        // With isEnabled false the hinge is pinned whatever isFinished says, so a swing in
        // progress snaps back to the end it started from.
        if ((!this.isEnabled && this.isClosed))
        {
            var closedY = 0;
            Quaternion rotation = doorHinge.transform.rotation;
            rotation.y = closedY;
            doorHinge.transform.rotation = rotation;
        }
        if ((!this.isEnabled && !this.isClosed))
        {
            var openY = -0.8f;
            Quaternion rotation = doorHinge.transform.rotation;
            rotation.y = openY;
            doorHinge.transform.rotation = rotation;
        }
    }
    public virtual void OpenDoorCheck()
    {
        this.hit = this.rayCaster.hit;
        // Opening accepts joystick button 2, E or the left mouse button, while closing listens to
        // E only.
        if (((Input.GetKeyDown(KeyCode.JoystickButton2) || Input.GetKeyDown("e")) || Input.GetMouseButtonDown(0)))
        {
            // Only this valve's own collider counts.
            if (((this.hit.collider != null && this.hit.collider == this.collider) && this.isFinished))
            {
                this.isValveRotating = true;
                this.isFinished = false;
                // Reloading the countdown from valveRotationCounter gives each spin its full
                // length.
                this.counterHolder = this.valveRotationCounter;
                this.audio.Play();
            }
        }
        if (this.isValveRotating)
        {
            this.counterHolder = this.counterHolder - 1;
            // The valve turns one degree per frame about its own up axis.
            this.transform.RotateAround(this.transform.position, this.transform.up, 1);
            if (this.counterHolder <= 0)
            {
                this.audio.Stop();
                this.isDoorOpening = true;
                this.isValveRotating = false;
            }
        }
        // The spin also ends as soon as the valve sound stops playing, so a clip shorter than the
        // countdown shortens the spin.
        if ((this.isValveRotating && !this.audio.isPlaying))
        {
            this.isDoorOpening = true;
            this.isValveRotating = false;
        }
        if (this.isDoorOpening)
        {
            // isDoorSoundPlaying makes the door clip play once per swing instead of every frame.
            if (!this.isDoorSoundPlaying)
            {
                this.audio.PlayOneShot(this.doorSound);
                this.isDoorSoundPlaying = true;
            }
            // Stepping by 0.01 from 0, the open end at -0.8 is reached in about 80 frames.
            if (this.doorHinge.transform.rotation.y > -0.8f)
            {
                var newY = this.doorHinge.transform.rotation.y - 0.01f;
                Quaternion rotation = this.doorHinge.transform.rotation;
                rotation.y = newY;
                this.doorHinge.transform.rotation = rotation;
            }
            else
            {
                // Reaching -0.8 leaves the door open and finished, so the next Update routes to
                // CloseDoorCheck.
                this.isDoorOpening = false;
                this.isDoorSoundPlaying = false;
                this.isClosed = false;
                this.isFinished = true;
                this.audio.Stop();
            }
        }
    }
    public virtual void CloseDoorCheck()
    {
        this.hit = this.rayCaster.hit;
        // Closing needs the same look-at check on this collider but only starts from E.
        if ((((Input.GetKeyDown("e") && (this.hit.collider != null)) && this.hit.collider == this.collider) && this.isFinished))
        {
            this.isFinished = false;
            this.isDoorClosing = true;
        }
        if (this.isDoorClosing)
        {
            // The hinge swings back first, about 80 frames from -0.8 to 0, before the valve turns.
            if (this.doorHinge.transform.rotation.y < 0)
            {
                var newY = this.doorHinge.transform.rotation.y + 0.01f;
                Quaternion rotation = this.doorHinge.transform.rotation;
                rotation.y = newY;
                this.doorHinge.transform.rotation = rotation;
            }
            else
            {
                this.isDoorClosing = false;
                // The valve spin is reused for closing. Setting the shared isValveRotating flag
                // carries it into the block below, where it turns at -1 degree per frame.
                this.isValveRotating = true;
                this.audio.PlayOneShot(this.doorSound);
                this.counterHolder = this.valveRotationCounter;
            }
        }
        if (this.isValveRotating)
        {
            if (!this.isDoorSoundPlaying)
            {
                this.audio.Play();
                this.isDoorSoundPlaying = true;
            }
            this.counterHolder = this.counterHolder - 1;
            this.transform.RotateAround(this.transform.position, this.transform.up, -1);
            if (this.counterHolder <= 0)
            {
                // Only the countdown ends the closing spin, whereas opening also ends when its
                // sound stops.
                this.audio.Stop();
                this.isFinished = true;
                this.isClosed = true;
                this.isDoorSoundPlaying = false;
                this.isValveRotating = false;
            }
        }
    }
    /// <summary>
    /// Shuts an open door in one call by setting hinge y to 0 and leaving the flags closed,
    /// finished and slammed; an already closed door is left as it is.
    /// </summary>
    public virtual void SlamDoor()
    {
        if (!this.isClosed)
        {
            if (!this.physicsControl)
            {
                // Collision between door and player is ignored and re-enabled within this same
                // call, so after it returns they collide again.
                Physics.IgnoreCollision(this.door.collider, GameObject.FindGameObjectWithTag("Player").collider);
                this.isFinished = false;
                this.isDoorClosing = true;
                physicsControl = true;
            }
            // Only a hinge below 0 is moved, but the door is flagged closed either way.
            if (this.doorHinge.transform.rotation.y < 0)
            {
                var closedY = 0;
                Quaternion rotation = this.doorHinge.transform.rotation;
                rotation.y = closedY;
                this.doorHinge.transform.rotation = rotation;
            }
            this.isDoorClosing = false;
            Physics.IgnoreCollision(this.door.collider, GameObject.FindGameObjectWithTag("Player").collider, false);
            this.isClosed = true;
            this.isSlammed = true;
            this.isFinished = true;
            physicsControl = false;
            this.audio.PlayOneShot(this.doorSound);
        }
    }
    
    virtual public void Main()
    {
    }
}
