/*
 * When any collider enters this trigger, it waits delay seconds and sets state 1 on the
 * IcicleStabV2 of every object tagged "Icicle" that Start found. It then destroys its own object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IcicleControlV2 : MonoBehaviour
{
	public GameObject[] icicles;
	public float delay;
	
	public virtual void Start ()
	{
	    icicles = GameObject.FindGameObjectsWithTag ("Icicle");
	}
	
	public virtual void Update ()
	{
		
	}
	
	public virtual void OnTriggerEnter (Collider hit)
	{
		StartCoroutine (DoIt ());
	}
	
	public virtual IEnumerator DoIt ()
	{
	    yield return new WaitForSeconds (delay);
	    
	    for (var i = 0; i < icicles.Length; i++) {
			((IcicleStabV2)icicles[i].GetComponent ("IcicleStabV2")).state = 1;
	    }
	    Destroy (gameObject);
	}
	

}
