/*
 * Makes a light flicker like fire by adding one random step in ±0.5 to both intensity and range
 * each frame, then clamping each between its start and max values.
 */
using System;

using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class Fire : MonoBehaviour
{
    public float maxIntensity;
    public float maxRange;
    public float startRange;
    public float startIntensity;
    public Fire()
    {
        this.startIntensity = 2;
    }
    public virtual void Start()
    {
        this.light.range = this.startRange;
        this.light.intensity = this.startIntensity;
    }
    public virtual void Update()
    {
        // The same step moves intensity and range together, so they brighten and widen in step
        // until one meets a bound.
        var step = UnityEngine.Random.Range(-.5f, .5f);
        this.light.intensity = this.light.intensity + step;
        this.light.range = this.light.range + step;
        // A value past a bound is pulled back to it, e.g. with maxIntensity 4 an intensity of 4.3
        // becomes 4. startIntensity defaults to 2 and is the floor.
        if (this.light.intensity > this.maxIntensity)
        {
            this.light.intensity = this.maxIntensity;
        }
        else
        {
            if (this.light.intensity < this.startIntensity)
            {
                this.light.intensity = this.startIntensity;
            }
        }
        if (this.light.range > this.maxRange)
        {
            this.light.range = this.maxRange;
        }
        else
        {
            if (this.light.range < this.startRange)
            {
                this.light.range = this.startRange;
            }
        }
    }
    
    virtual public void Main()
    {
    }
}
