/*
 * Flickers a light by adding the same random change in ±0.1 to its intensity and range each frame,
 * capping both at their max values and keeping them at or above zero.
 */
using System;

using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class FlickeringLight : MonoBehaviour
{
    private float change;
    public float startRange;
    public float maxRange;
    public float maxIntensity;
    public virtual void Start()
    {
        // Only range is set here, so intensity starts from whatever value the light already has.
        this.light.range = this.startRange;
    }
    public virtual void Update()
    {
        change = UnityEngine.Random.Range(-0.1f, .1f);
        this.light.intensity = this.light.intensity + this.change;
        this.light.range = this.light.range + this.change;
        if (this.light.intensity > this.maxIntensity)
        {
            this.light.intensity = this.maxIntensity;
        }
        if (this.light.range > this.maxRange)
        {
            this.light.range = this.maxRange;
        }
        if (this.light.intensity < 0)
        {
            this.light.intensity = 0;
        }
        if (this.light.range < 0)
        {
            this.light.range = 0;
        }
    }
    
    virtual public void Main()
    {
    }
}
