/*
 * Cycles a set of water jets between flowing and stopped on frame counters. While flowing,
 * counterLevel climbs to runAtMaximumCounter, then for upCounterMax more frames every emitter and
 * every cold area's HeatChange change is scaled down each frame. Otherwise counting runs to
 * downCounterMax + delayFlowing, where controlInt becomes 1 and the counter resets to
 * counterOffset. The next Update then flips the flow state. While stopped, reaching delayFlowing
 * starts a shake whose intensity rises to maxShakeIntensity, and restarting flow restores the
 * saved pose and emissions.
 */
using System;
using System.Collections;
using UnityEngine;

using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class Event_WaterPulsing : MonoBehaviour
{
    public GameObject[] waterSources;
    public GameObject[] coldAreas;
    private bool isEnabled;
    public bool isFlowing;
    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shake_decay;
    private float shake_intensity;
    public float maxShakeIntensity;
    public float runAtMaximumCounter;
    public float delayFlowing;
    public float upCounterMax;
    public float downCounterMax;
    private float percentToMax;
    private int controlInt;
    private RaycastHit hit;
    private bool onOff;
    private float counterLevel;
    public int counterOffset;
    private float[] originalEmissions;
    private bool isShaking;
    public Event_WaterPulsing()
    {
        this.isEnabled = true;
        this.isFlowing = true;
        this.upCounterMax = 100;
        this.downCounterMax = 100;
    }
    public virtual void Start()
    {
        this.originPosition = this.transform.position;
        this.originRotation = this.transform.rotation;
        this.isShaking = !this.isFlowing;
        // waterSources is rebuilt from the children of the first child, replacing any array
        // assigned in the inspector.
        waterSources = new GameObject[this.transform.GetChild(0).GetChildCount()];
        // Each source takes two slots: min emission at 2i and max emission at 2i + 1.
        originalEmissions = new float[waterSources.Length + waterSources.Length];
        for (var i = 0; i < this.transform.GetChild(0).GetChildCount(); i += 1)
        {
            waterSources[i] = this.transform.GetChild(0).GetChild(i).gameObject;
            originalEmissions[i * 2] = waterSources[i].particleEmitter.minEmission;
            originalEmissions[i * 2 + 1] = waterSources[i].particleEmitter.maxEmission;
        }
        counterLevel += counterOffset;
    }
    public virtual void Update()
    {
        if ((!this.isFlowing && controlInt == 1))
        {
            this.transform.position = this.originPosition;
            this.transform.rotation = this.originRotation;
            for (int i = 0; i < waterSources.Length; i += 1)
            {
                // The saved originals undo the shrinking applied during the ramp.
                waterSources[i].particleEmitter.minEmission = originalEmissions[i * 2];
                waterSources[i].particleEmitter.maxEmission = originalEmissions[i * 2 + 1];
                waterSources[i].particleEmitter.emit = true;
                waterSources[i].audio.Play();
            }
            for (int i = 0; i < coldAreas.Length; i += 1)
            {
                // Restarting flow sets each cold area's change to -1, while stopping sets it to 0.
                Boo.Lang.Runtime.RuntimeServices.SetProperty(coldAreas[i].GetComponent("HeatChange"), "change", -1);
            }
            this.isFlowing = true;
            controlInt = 0;
        }
        if ((this.isFlowing && controlInt == 1))
        {
            for (int i = 0; i < waterSources.Length; i += 1)
            {
                waterSources[i].particleEmitter.emit = false;
                waterSources[i].audio.Stop();
            }
            for (int i = 0; i < coldAreas.Length; i += 1)
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(coldAreas[i].GetComponent("HeatChange"), "change", 0);
            }
            this.isFlowing = false;
            this.isShaking = false;
            controlInt = 0;
        }
        if (controlInt == 0)
        {
            if (this.isFlowing && this.counterLevel < this.runAtMaximumCounter)
            {
                // Starting YieldFrame does not delay the next line, so the counter still steps
                // once per Update.
                StartCoroutine(YieldFrame());
                this.counterLevel = this.counterLevel + 1; //up counter
            }
            else
            {
                if (this.isFlowing && this.counterLevel < this.runAtMaximumCounter + this.upCounterMax)
                {
                    StartCoroutine(YieldFrame());
                    this.counterLevel = this.counterLevel + 1;
                    // With runAtMaximumCounter 200 and upCounterMax 100, counter 250 gives 1 −
                    // 25/300 ≈ 0.917. The factor multiplies the current values, so the reduction
                    // compounds frame after frame.
                    this.percentToMax = 1 - this.counterLevel / 10 / (this.runAtMaximumCounter + this.upCounterMax);
                    for (int i = 0; i < this.waterSources.Length; i += 1)
                    {
                        this.waterSources[i].particleEmitter.maxEmission = this.waterSources[i].particleEmitter.maxEmission * this.percentToMax;
                        this.waterSources[i].particleEmitter.minEmission = this.waterSources[i].particleEmitter.minEmission * this.percentToMax;
                    }
                    for (int i = 0; i < this.coldAreas.Length; i += 1)
                    {
                        Boo.Lang.Runtime.RuntimeServices.SetProperty(this.coldAreas[i].GetComponent("HeatChange"), "change", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.coldAreas[i].GetComponent("HeatChange"), "change"), this.percentToMax));
                    }
                }
                else
                {
                    // The shake starts once, when stopped flow has counted to delayFlowing;
                    // isShaking blocks another start until the next stop clears it.
                    if (!this.isFlowing && this.counterLevel >= this.delayFlowing && !this.isShaking)
                    {
                        //wait for delayFlowing
                        this.isShaking = true;
                        Shake(0.15f, 0.0008f);
                    }
                    else
                    {
                        if (!(this.counterLevel >= this.downCounterMax + this.delayFlowing))
                        {
                            StartCoroutine(YieldFrame());
                            this.counterLevel = this.counterLevel + 1;
                        }
                        else
                        {
                            this.controlInt = 1;
                            this.counterLevel = this.counterOffset;
                        }
                    }
                }
            }
        }
        if (((!(this.shake_intensity >= this.maxShakeIntensity) && (!this.isFlowing)) && this.isShaking))
        {
            // Only x and z wobble, each by up to ±0.2 × intensity around the saved origin
            // rotation, so the jitter widens as intensity climbs.
            this.transform.rotation = new Quaternion((this.originRotation.x + (UnityEngine.Random.Range(-shake_intensity,
                shake_intensity) * .2f)), this.originRotation.y, (this.originRotation.z + (UnityEngine.Random.Range(-this.shake_intensity, this.shake_intensity) * .2f)), this.originRotation.w);
            // Here the decay is added, so intensity rises from 0 toward the maximum; Shake(0.15,
            // 0.0008) takes about 188 frames.
            this.shake_intensity = this.shake_intensity + this.shake_decay;
        }
        // After a stop clears isShaking, an intensity left at its maximum snaps the transform back
        // to its origin.
        if (((!(this.shake_intensity < this.maxShakeIntensity) && (!this.isShaking))))
        {
            this.transform.position = this.originPosition;
            this.transform.rotation = this.originRotation;
        }
    }
    public virtual void Shake(float intensity, float decay)
    {
        // Intensity restarts at 0, and maxShakeIntensity is overwritten with the new target,
        // replacing the inspector value.
        this.shake_intensity = 0;
        this.maxShakeIntensity = intensity;
        this.shake_decay = decay;
    }
    public virtual IEnumerator YieldFrame()
    {
        yield return null;
    }
    
    virtual public void Main()
    {
    }
}
