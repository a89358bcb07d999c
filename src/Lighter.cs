/*
 * Drives a hand-held lighter: a key or joystick button plays strike and put-down animations, and
 * set points in those animations switch a flame light, particles and sounds on or off. Start
 * caches child objects by index path and components from the object tagged Player, so it must run
 * before Update. While lit, a use input can spend one Fuel from PlayerPrefs to light kindling or a
 * checkpoint, the checkpoint also writing a save. ChangeDisabled suspends all of Update.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class Lighter : MonoBehaviour
{
    public GameObject lighterFire;
    public GameObject fire;
    public float maxRange;
    public float maxIntensity;
    public float startRange;
    public bool lighter;
    public int lighterTime = 500;
    public AudioClip zippoOpenAudio;
    private bool isPlayingZippoAudio;
    private float actIntensity;
    private GameObject flameLight;
    private GameObject particleOne;
    private Sprint sprintComponent;
    private CharacterMotor motor;
    private bool finishedPuttingDown;
    public bool isSprinting;
    private bool animationControl = true;
    private GameObject playerController;
    private RayCaster rayCaster;
    public bool saved;
    private bool disabled;

    public Lighter()
    {
    }

    public virtual void Start()
    {
        isPlayingZippoAudio = false;
        playerController = GameObject.FindGameObjectWithTag("Player");
        // Child 1 holds the flame group; its first child is the light and its second, below, the
        // particle system, so reordering the hierarchy breaks these lookups.
        flameLight = transform.GetChild(1).GetChild(0).GetChild(0).gameObject;
        flameLight.light.range = startRange;
        flameLight.light.enabled = false;
        flameLight.transform.localRotation = Quaternion.identity;
        sprintComponent = (Sprint) playerController.GetComponent(typeof (Sprint));
        motor = (CharacterMotor) playerController.GetComponent(typeof (CharacterMotor));
        rayCaster = (RayCaster) playerController.GetComponent(typeof (RayCaster));
        particleOne = transform.GetChild(1).GetChild(0).GetChild(1).gameObject;
        particleOne.particleSystem.enableEmission = false;
        particleOne.particleSystem.Clear();
        finishedPuttingDown = true;
        actIntensity = maxIntensity;
    }

    public virtual void Update()
    {
        if (!disabled)
        {
            // Sprinting counts only when the motor's forward speed exactly equals the sprint run
            // speed.
            if (sprintComponent.runSpeed == motor.movement.maxForwardSpeed)
                isSprinting = true;
            else
                isSprinting = false;
            // The random step is added to both intensity and range, then each is clamped between 0
            // and its cap; e.g. intensity 1.95 with actIntensity 2 and flicker +0.08 gives 2.03,
            // clamped to 2.
            float flicker = Random.Range(-0.1f, 0.1f);
            flameLight.light.intensity = flameLight.light.intensity + flicker;
            flameLight.light.range = flameLight.light.range + flicker;
            if (!(flameLight.light.intensity <= actIntensity))
                flameLight.light.intensity = actIntensity;
            if (!(flameLight.light.range <= maxRange))
                flameLight.light.range = maxRange;
            if (!(flameLight.light.intensity >= 0))
                flameLight.light.intensity = 0;
            if (!(flameLight.light.range >= 0))
                flameLight.light.range = 0;
            // If anything inside throws, the catch below falls back to toggling lighter with F
            // alone.
            try
            {
                if (!rayCaster.holdingBox)
                {
                    // Striking needs the lighter away and fully put down; pressing again while it
                    // is out only starts the put-down animation, and nothing happens while
                    // sprinting.
                    if (Input.GetKeyDown("f") || Input.GetKeyDown(KeyCode.JoystickButton3))
                        if (!isSprinting)
                            if (!lighter && finishedPuttingDown)
                            {
                                // Clearing animationControl marks a strike in progress, so the
                                // sprint check below knows to lower the lighter.
                                if (animationControl)
                                    animationControl = false;
                                animation.CrossFade("LighterStrike");
                                animation.CrossFadeQueued("LighterIdle", 0.9f, QueueMode.CompleteOthers);
                            }
                            else
                                if (lighter && !finishedPuttingDown)
                                animation.CrossFade("LighterDown");
                    // Once the strike animation is 30% through, the open sound plays;
                    // isPlayingZippoAudio stops it repeating until PutDownLighter clears it.
                    if (!(animation["LighterStrike"].normalizedTime < 0.3f) &&
                        !particleOne.particleSystem.enableEmission && finishedPuttingDown && !isPlayingZippoAudio)
                    {
                        isPlayingZippoAudio = true;
                        particleOne.audio.PlayOneShot(zippoOpenAudio);
                    }
                    // At 48% the flame comes on; setting finishedPuttingDown false marks the
                    // lighter as out and keeps this block from running again.
                    if (!(animation["LighterStrike"].normalizedTime < 0.48f) &&
                        !particleOne.particleSystem.enableEmission && finishedPuttingDown)
                    {
                        finishedPuttingDown = false;
                        // The PlayerEvents flag is flipped, not set, so it stays in step only
                        // because PutDownLighter flips it back once per lighting.
                        lighter = true;
                        ((PlayerEvents) GameObject.FindGameObjectWithTag("Player").GetComponent("PlayerEvents")).lighter =
                            !((PlayerEvents) GameObject.FindGameObjectWithTag("Player").GetComponent("PlayerEvents")).lighter;
                        flameLight.light.enabled = true;
                        particleOne.particleSystem.enableEmission = true;
                        particleOne.particleSystem.Play();
                        particleOne.audio.Play();
                    }
                    // Starting to sprint while a strike is marked lowers the lighter.
                    if (isSprinting && !animationControl)
                    {
                        animationControl = true;
                        animation.CrossFade("LighterDown");
                    }
                    // Called every frame so the put-down can finish whenever LighterDown reaches
                    // its midpoint.
                    PutDownLighter();
                }
                else
                {
                    // Holding a box forces the lighter down.
                    if (lighter && !finishedPuttingDown)
                        animation.CrossFade("LighterDown");
                    PutDownLighter();
                }
            }
            catch (Exception)
            {
                if (Input.GetKeyDown("f"))
                    lighter = !lighter;
            }
            // Keeps the flame group centred on child 1's rendered bounds each frame.
            transform.GetChild(1).GetChild(0).transform.position = transform.GetChild(1).renderer.bounds.center;
            // These inputs act only while the lighter is lit, casting a 10-unit ray through the
            // screen centre.
            if (Input.GetKeyDown("e") && lighter ||
                Input.GetMouseButtonDown(0) && lighter ||
                Input.GetKeyDown(KeyCode.JoystickButton2) && lighter ||
                Input.GetKeyDown(KeyCode.JoystickButton2) && lighter)
            {
                Ray ray =
                    Camera.main.ScreenPointToRay(new Vector3((float)(Screen.width/2), (float)(Screen.height/2), 0));
                RaycastHit raycastHit = new RaycastHit();
                // The checkpoint branch casts again only when this test fails, and both branches
                // need at least 1 Fuel.
                if (Physics.Raycast(ray, out raycastHit, 10) && raycastHit.collider.gameObject.tag == "Kindling" &&
                    PlayerPrefs.GetInt("Fuel") > 0)
                {
                    PlayerPrefs.SetInt("Fuel", PlayerPrefs.GetInt("Fuel") - 1);
                    ((PlayerEvents) GameObject.FindGameObjectWithTag("Player").GetComponent("PlayerEvents")).visibleFuel = 50;
                    // Kindling fire spawns at the hit point and is destroyed after 30 seconds.
                    Destroy((GameObject) Instantiate(fire, raycastHit.point, Quaternion.identity), 30);
                    gameObject.audio.Play();
                }
                else
                    if (Physics.Raycast(ray, out raycastHit, 10) && raycastHit.collider.gameObject.tag == "Checkpoint" &&
                        PlayerPrefs.GetInt("Fuel") > 0)
                    {
                        // Checkpoint fire sits at the checkpoint's own position, parented to it,
                        // with no timed destroy.
                        GameObject lightedCheckpoint = (GameObject)Instantiate(fire, raycastHit.transform.position, Quaternion.identity);
                        lightedCheckpoint.transform.parent = raycastHit.collider.transform;
                        // Removing the Checkpoint tag stops the same checkpoint being lit or saved
                        // twice.
                        raycastHit.collider.gameObject.tag = "Untagged";
                        PlayerPrefs.SetInt("Fuel", PlayerPrefs.GetInt("Fuel") - 1);
                        ((PlayerEvents) GameObject.FindGameObjectWithTag("Player").GetComponent("PlayerEvents")).visibleFuel = 50;
                        // The save stores position, view pitch and yaw and a heat of 65, and
                        // resets initialFuel to the remaining fuel before LevelSave runs.
                        PlayerPrefs.SetFloat("PlayerX", GameObject.FindGameObjectWithTag("Player").transform.position.x);
                        PlayerPrefs.SetFloat("PlayerY", GameObject.FindGameObjectWithTag("Player").transform.position.y);
                        PlayerPrefs.SetFloat("PlayerZ", GameObject.FindGameObjectWithTag("Player").transform.position.z);
                        PlayerPrefs.SetFloat("PlayerRotX", Camera.main.transform.eulerAngles.x);
                        PlayerPrefs.SetFloat("PlayerRotY", GameObject.FindGameObjectWithTag("Player").transform.eulerAngles.y);
                        saved = true;
                        ((HeatManagement) GameObject.FindGameObjectWithTag("Player").GetComponent("HeatManagement")).initialFuel = PlayerPrefs.GetInt("Fuel");
                        PlayerPrefs.SetFloat("HeatLevel", 65);
                        gameObject.audio.Play();
                        ((checkpoint) GameObject.FindGameObjectWithTag("GameController").GetComponent("checkpoint")).LevelSave();
                    }
            }
            // With no intensity left, particle emission stops whatever state the lighter is in.
            if (!(actIntensity > 0))
            {
                particleOne.particleSystem.enableEmission = false;
                particleOne.particleSystem.Stop();
            }
        }
    }

    /// <summary>
    /// Finishes lowering once LighterDown is at least halfway and the lighter was out, resetting
    /// the flags the strike set and restoring actIntensity to maxIntensity.
    /// </summary>
    public virtual void PutDownLighter()
    {
        if (!(animation["LighterDown"].normalizedTime < 0.5f) && !finishedPuttingDown)
        {
            finishedPuttingDown = true;
            isPlayingZippoAudio = false;
            lighter = false;
            ((PlayerEvents) GameObject.FindGameObjectWithTag("Player").GetComponent("PlayerEvents")).lighter =
                !((PlayerEvents) GameObject.FindGameObjectWithTag("Player").GetComponent("PlayerEvents")).lighter;
            particleOne.particleSystem.Stop();
            particleOne.particleSystem.enableEmission = false;
            particleOne.particleSystem.Clear();
            flameLight.light.enabled = false;
            actIntensity = maxIntensity;
            animationControl = true;
        }
    }

    /// <summary>
    /// Each call flips the flag, so two calls re-enable Update.
    /// </summary>
    public virtual void ChangeDisabled()
    {
        disabled = !disabled;
    }

    public virtual void Main()
    {
    }
}
