/*
 * Once the player enters the trigger, fades in the ice of each cube in turn by raising a shared
 * alpha, while nudging that cube's HeatChange change value down each frame. After the last cube
 * passes full alpha the sequence halts. State 0 waits for the player, 1 runs the fade and 2 means
 * done.
 */
using System;
using UnityEngine;

using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class Chase : MonoBehaviour
{
    public GameObject[] cubes;
    public int state;
    public int currentCube;
    public GameObject iceTest;
    public float currAlpha;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        if (state == 1)
        {
            // The ice array is fetched by name from the current cube's HeatChange component each
            // frame and written back after every piece gets the new shader alpha.
            var iceArr = (GameObject[])Boo.Lang.Runtime.RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.GetProperty(this.cubes[this.currentCube].GetComponent("HeatChange"), "ice"), typeof(GameObject[]));
            // At 0.005 a frame, alpha passes 1 after about 200 frames per cube.
            currAlpha += 0.005f;
            for (int i = 0; i < iceArr.Length; i += 1)
            {
                iceArr[i].renderer.material.SetFloat("_MainAlpha", this.currAlpha);
            }
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.cubes[this.currentCube].GetComponent("HeatChange"), "ice", iceArr);
            Boo.Lang.Runtime.RuntimeServices.SetProperty(this.cubes[this.currentCube].GetComponent("HeatChange"), "change", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityScript.Lang.UnityRuntimeServices.GetProperty(this.cubes[this.currentCube].GetComponent("HeatChange"), "change"), 0.001f));
            if (this.currAlpha > 1)
            {
                if (this.currentCube == this.cubes.Length - 1)
                {
                    // The last cube keeps its current change value, because state 2 simply stops
                    // all further work in Update.
                    this.state = 2;
                }
                else
                {
                    // Before moving on, the finished cube's change is forced to -100 and alpha
                    // restarts from 0 for the next cube.
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(this.cubes[this.currentCube].GetComponent("HeatChange"), "change", -100);
                    this.currentCube = this.currentCube + 1;
                    this.currAlpha = 0;
                }
            }
        }
    }
    public virtual void OnTriggerEnter(Collider collide)
    {
        if ((collide.gameObject.tag == "Player" && this.state == 0))
        {
            this.state = 1;
        }
    }
    
    virtual public void Main()
    {
    }
}
