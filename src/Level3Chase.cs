/*
 * Plays a timed chase through child cubes once the player enters the trigger. Start collects the
 * children, and for each cube it stores that cube's own children as its ice. The trigger raises
 * the dust emission, waits delay seconds and sets state to 1. Update then runs two counters side
 * by side: currAlpha moves currentCube along, while currIce moves currIceCube along through
 * nextCube and the Wait coroutine; whichever reaches the last cube first sets state 2.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Level3Chase : MonoBehaviour {
	public GameObject[] cubes;
	public GameObject[] dust;
	
	public float seconds;
	public float change=0.05f;
	public int state;
	
	public int currentCube;
	public float currAlpha;
	public float currIce;
	public int currIceCube;
	
	public float delay;
	
	public bool cubeFinished;
	
	public bool waiting;
	// Use this for initialization
	public void Start () {
		cubes = new GameObject[transform.childCount];
		dust = GameObject.FindGameObjectsWithTag("Dust");
		for (int i = 0; i<cubes.Length; i++) {
			cubes[i] = transform.GetChild(i).gameObject;
			cubes[i].GetComponent<HeatChange>().ice = new GameObject[cubes[i].transform.childCount];
			for (int j= 0; j<cubes[i].GetComponent<HeatChange>().ice.Length; j++) {
				cubes[i].GetComponent<HeatChange>().ice[j] = cubes[i].transform.GetChild(j).gameObject;
			}
		}
	}
	
	// Update is called once per frame
	public void Update () {
		if (state == 1) {
			// currAlpha gains 0.01 per frame, so each cube lasts about 100 frames, while its
			// HeatChange change drops by change/4 per frame, 0.0125 at the default.
			currAlpha += 0.01f;
			currIce +=change;
			
			cubes[currentCube].GetComponent<HeatChange>().change -= change/4;
			if (currAlpha > 1) {
				if (currentCube == cubes.Length-1) {
					state = 2;
					cubes[currentCube].GetComponent<HeatChange>().change = -2.5f;
				} else {
					cubes[currentCube].GetComponent<HeatChange>().change = -2.5f;
					currentCube++;
					currAlpha= 0;
				}
			}
			if (currIce > 1 && currIceCube<cubes.Length-1 && waiting==false) {
				nextCube();
			} else if (currIce > 1 && currIceCube >=cubes.Length-1){
				state = 2;
			}
			
		}
	}
	
	/// <summary>
	/// The first call only starts Wait. currIceCube moves on only in a later call, after a Wait has
	/// set cubeFinished, so each step needs seconds to pass and currIce to climb past 1 again,
	/// about 20 frames at change 0.05.
	/// </summary>
	public void nextCube() {

		currIce = 0;
		StartCoroutine(Wait());

		if (cubeFinished) {
			cubeFinished = false;
			currIceCube++;


			if(cubes[currIceCube].GetComponent<HeatChange>().ice.Length > 0) {
				GameObject[] ice = cubes[currIceCube].GetComponent<HeatChange>().ice;
				for (int i=0; i<ice.Length; i++) {
					ice[i].GetComponent<IcicleStabV2>().state = 1;
				}
			}
		}
	}
	
	public IEnumerator Wait () {
		waiting = true;
		print("Waiting: "+currIceCube);

		yield return new WaitForSeconds(seconds);


		cubeFinished = true;
		waiting = false;

	}
	
	public IEnumerator OnTriggerEnter (Collider collide) {
		if (collide.gameObject.tag == "Player") {
			if (state == 0) {
				for (int i=0;i<dust.Length;i++) {
					dust[i].particleEmitter.minEmission = 500;
					dust[i].particleEmitter.maxEmission = 500;
				}
				yield return new WaitForSeconds(delay);
				state = 1;
				GameObject[] ice = cubes[currentCube].GetComponent<HeatChange>().ice;
				for (int i=0; i<ice.Length; i++) {
					ice[i].GetComponent<IcicleStabV2>().state = 1;
				}
				
			}
		}
	}
	
	
}
