/*
 * Any trigger entry arms a delayed stab: Update starts InitiateStab, which clears isStarted before
 * its first wait so only one run begins per entry, and after seconds it starts each stab object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IcicleStabControl : MonoBehaviour
{
	public bool isStarted;
	public int seconds;
	public GameObject[] stabObjects;
	
	public void Update()
	{
		if(isStarted)
		{
			StartCoroutine(InitiateStab());
		}
	}

	public void OnTriggerEnter(Collider collide)
	{
		isStarted = true;
	}
	
	public IEnumerator InitiateStab ()
	{
		isStarted = false;
	
		yield return new WaitForSeconds(seconds);
		
		for(var y =0; y < stabObjects.Length; y++)
		{	
			((IcicleStab)stabObjects[y].GetComponent("IcicleStab")).StartStab();
		}
	}
}
