/*
 * Runs a timed melt along a row of cubes once the player enters the trigger. OnTriggerEnter waits
 * delay, moves state from 0 to 1 and arms the first cube's ice. Update then advances two separate
 * indexes each frame: currentCube by currAlpha, and currIceCube by currIce through nextCube. state
 * becomes 2 when either index finishes the last cube, and Update then does nothing more.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class IceCubeSequence : MonoBehaviour
{
	public GameObject[] cubes;
	public GameObject[] dust;
	public int seconds = 1;
	public float change = 0.05F;
	public int state;
	public int currentCube;
	public float currAlpha;
	public float currIce;
	public int currIceCube;
	public float delay;
	// Set while a nextCube coroutine waits, so only one runs at a time.
	private bool waitingForCube;
	
	public IceCubeSequence ()
	{
	}

	public virtual void  Start ()
	{
	}

	public virtual void  Update ()
	{
		if (state == 1) 
		{
			// Both counters step once per frame, not per second. currAlpha needs about 100 frames
			// to pass 1, and currIce with change 0.05 needs about 21.
			currAlpha += 0.01f;		
			currIce += change;
			
			// Lowers the current cube's HeatChange change by 0.001 each frame, about 0.1 over one
			// cube, before it is set to -2.5.
			RuntimeServices.SetProperty(cubes[currentCube].GetComponent("HeatChange"), "change",  RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(cubes[currentCube].GetComponent("HeatChange"), "change"), 0.001F));
			
			if (!(currAlpha <= 1)) 
			{
				if (currentCube == cubes.Length - 1) 
				{
					state = 2;
									
					RuntimeServices.SetProperty(cubes[currentCube].GetComponent("HeatChange"), "change", -2.5F);
					
				} 
				else 
				{				
					RuntimeServices.SetProperty(cubes[currentCube].GetComponent("HeatChange"), "change", -2.5F); 			
					// On the next frame Update works on the next cube, with currAlpha back at 0.
					currentCube += 1;					
					currAlpha = 0;			
				}
				
			}
			// Once currIce passes 1, one nextCube coroutine waits and then resets it.
			if (!(currIce <= 1) && currIceCube < cubes.Length - 1) 
			{
				if (!waitingForCube)
					StartCoroutine(nextCube());
			} 
			else 
			{
				if (!(currIce <= 1) && currIceCube >= cubes.Length - 1) 
				{
					state = 2;
				} //close else if
			} //close else
		}
	}

	public virtual IEnumerator nextCube ()
	{
		// Set before the wait, so Update starts no second copy while currIce keeps rising past 1.
		waitingForCube = true;
		yield return new WaitForSeconds(seconds);
		waitingForCube = false;
		currIce = 0;
		currIceCube += 1;
		// The "ice" value is coerced to GameObject[] when it is not one already, and then each
		// object's IcicleStab state is set to 1.
		object iceValue = UnityRuntimeServices.GetProperty(cubes[currIceCube].GetComponent("HeatChange"), "ice");
		GameObject[] ice;
		if (!(iceValue is GameObject[]))
			iceValue = RuntimeServices.Coerce(iceValue, typeof(GameObject[]));
		ice = (GameObject[])iceValue;
		for (int i = 0; i < ice.Length; i++)
		{
			RuntimeServices.SetProperty(ice[i].GetComponent("IcicleStab"), "state",1);
		}
	}

	public virtual IEnumerator OnTriggerEnter (Collider collide)
	{
		if (collide.gameObject.tag == "Player" && state == 0) 
		{
			yield return new WaitForSeconds(delay);
			
			state = 1;
			object iceValue = UnityRuntimeServices.GetProperty(cubes[currentCube].GetComponent("HeatChange"), "ice");
			GameObject[] ice;
			if (!(iceValue is GameObject[]))
				iceValue = RuntimeServices.Coerce(iceValue, typeof(GameObject[]));
			ice = (GameObject[])iceValue;
			for (int i = 0; i < ice.Length; i++)
			{
				RuntimeServices.SetProperty(ice[i].GetComponent("IcicleStab"), "state",1);
			}
			for (int i = 0; i < dust.Length; i++)
			{
				dust[i].particleEmitter.maxEmission = 500; //amount emitted per second.
				dust[i].particleEmitter.minEmission = 500;
			}
		}
	}
}
