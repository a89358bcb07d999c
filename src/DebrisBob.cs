/*
 * Makes a piece of debris bob slightly in place until it touches something or rises to y ≥ -32, at
 * which point it becomes a normal physics body. It adds its own Rigidbody at start and alternates
 * the bob direction through coroutines. A WaterLevel component on the manager object tells it to
 * drop 13 units, or to reload toward a depth set by the valve count. The drop itself is a
 * percent-driven Lerp that WaterLevelFall runs only while the debris sits more than 16 units below
 * the water object.
 */
using System;
using System.Collections;
using UnityEngine;

using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class DebrisBob : MonoBehaviour
{
    public System.Object floatup;
    public int percent;
    public bool state;
    public bool noBob;
    public Vector3 start;
    public Vector3 end;
    public GameObject player;
    public GameObject water;
    public GameObject manager;
    public bool lower;
    public virtual void Start()
    {
        lower = false;
        this.gameObject.AddComponent("Rigidbody");
        this.gameObject.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
        // Each piece starts bobbing in a random direction.
        this.floatup = RandomBoolean();
        this.start = this.transform.position;
        this.end = this.transform.position;
    }
    public virtual void Update()
    {
        if (!this.noBob)
        {
            // The body is put to sleep every frame while bobbing, so physics leaves the hand-moved
            // transform alone.
            this.rigidbody.Sleep();
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(this.floatup))
            {
                // A fresh coroutine starts every frame, so the 0.15 × deltaTime step moves the
                // debris about 0.15 units per second. Each coroutine sets floatup to the opposite
                // value one second after it began.
                StartCoroutine(FloatingUp());
            }
            else if (!Boo.Lang.Runtime.RuntimeServices.ToBool(this.floatup))
            {
                StartCoroutine(FloatingDown());
            }
        }
        // At or above y = -32 bobbing stops for good. The body wakes up and gains a BoxCollider if
        // it has none.
        if (this.transform.position.y >= -32)
        {
            if (this.gameObject.collider == null)
            {
                this.gameObject.AddComponent("BoxCollider");
            }
            this.rigidbody.WakeUp();
            this.noBob = true;
            lower = false;
        }
        // Pressing L arms a drop by hand, the same as the WaterLevel lower flag.
        if (Input.GetKeyDown("l"))
        {
            lower = true;
        }
        // manager must carry a "WaterLevel" component, since it is read every frame.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(manager.GetComponent("WaterLevel"), "lower")))
        {
            lower = true;
        }
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.GetProperty(manager.GetComponent("WaterLevel"), "reload")))
        {
            // Reload runs every frame while the reload flag is set, so start, end and percent
            // restart from the current position each time. End clears the flag half a second
            // later.
            Reload();
            StartCoroutine(End());
        }
        // The drop only advances while the debris is more than 16 units below the water object.
        if (this.transform.position.y < this.water.transform.position.y - 16)
        {
            WaterLevelFall();
        }
    }
    public virtual IEnumerator FloatingUp()
    {
        float newY = this.transform.position.y + 0.15f * Time.deltaTime;
        Vector3 position = this.transform.position;
        position.y = newY;
        this.transform.position = position;
        yield return new WaitForSeconds(1);
        floatup = false;
    }
    public virtual IEnumerator FloatingDown()
    {
        float newY = this.transform.position.y - 0.15f * Time.deltaTime;
        Vector3 position = this.transform.position;
        position.y = newY;
        this.transform.position = position;
        yield return new WaitForSeconds(1);
        floatup = true;
    }
    public virtual bool RandomBoolean()
    {
        return UnityEngine.Random.value < 0.5f ? false : true;
    }
    public virtual void WaterLevelFall()
    {
        if (lower)
        {
            // Arming a drop sets a fresh 13-unit target below the current position. Clearing the
            // flag keeps the target from being reset on later frames.
            this.percent = 0;
            this.start = this.transform.position;
            this.end = new Vector3(this.transform.position.x, this.transform.position.y - 13, this.transform.position.z);
            lower = false;
        }
        if (this.transform.position.y > this.end.y)
        {
            // percent grows by one each frame while the debris is still above end.y.
            this.percent = this.percent + 1;
        }
        if (this.percent < 330)
        {
            // The factor is percent / 200, so the drop completes at percent 200, about 200 frames.
            // Vector3.Lerp clamps beyond that, and from percent 330 on the position is no longer
            // written.
            this.transform.position = Vector3.Lerp(this.start, this.end, this.percent / 100f * 0.5f);
        }
    }
    public virtual void Reload()
    {
        this.start = this.transform.position;
        // The target sits 12.5 units below the current y for each valve reported by numValves,
        // e.g. 2 valves give a 25-unit drop.
        this.end = new Vector3(this.transform.position.x, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.transform.position.y, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", 12.5f, UnityScript.Lang.UnityRuntimeServices.GetProperty(manager.GetComponent("WaterLevel"), "numValves")))), this.transform.position.z);
        this.percent = 0;
    }
    public virtual IEnumerator End()
    {
        yield return new WaitForSeconds(0.5f);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(manager.GetComponent("WaterLevel"), "reload", false);
    }
    public virtual void OnCollisionEnter(Collision collision)
    {
        // Any collision ends bobbing the same way as reaching y ≥ -32.
        if (this.gameObject.collider == null)
        {
            this.gameObject.AddComponent("BoxCollider");
        }
        this.rigidbody.WakeUp();
        this.noBob = true;
        lower = false;
    }
    
    virtual public void Main()
    {
    }
}
