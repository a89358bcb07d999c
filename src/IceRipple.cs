/*
 * Fills this BoxCollider's face with a grid of icicles and later animates them column by column.
 * Start lays out divisions columns across the box's width and numberOfPrefabsPerFormation rows up
 * from its bottom edge, spawning one jittered icicle per point into holder at index row ×
 * divisions + column. EventTriggered walks the columns and in each one starts a ScalingIce pulse
 * on every row, in shuffled order with short random frame gaps.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class IceRipple : MonoBehaviour{
	
	
	public GameObject prefab;
	private GameObject prefabOriginal;
	public GameObject prefab1;
	public int numberOfPrefabsPerFormation = 7; // this is the number of icicles in the y axis.
	public int divisions = 10; // this is the number of formations you want in the x axis.
	private float distancePlacementFactorY;
	public float xVariance  = 0.25f;
	public float yVariance = 0.25f;
	public bool startScaled;
	public int groupNumber;
	public ScalingIce[] holder;
	
	
	private Vector3 minX;
	private Vector3 maxX;
	private float boundingDistance;
	private Vector3[] formationPositions;
	private GameObject formation;
	private float distanceBetweenColumns;
	public bool isComplete;
	public bool started;
	private int[] randomizedSelection;
	public bool isTrigger;
	public void Start () {
		
		prefabOriginal = prefab;
		// Row spacing in local units: a box 3.5 high with 7 rows gives 0.5.
		distancePlacementFactorY = (collider as BoxCollider).size.y/numberOfPrefabsPerFormation;
		
		// minX and maxX are the box's bottom-left and bottom-right corners in local space, with z
		// fixed at 0.
		minX = new Vector3((collider as BoxCollider).center.x - (collider as BoxCollider).extents.x, (collider as BoxCollider).center.y - (collider as BoxCollider).extents.y, 0);
		
		maxX= new Vector3((collider as BoxCollider).center.x + (collider as BoxCollider).extents.x,(collider as BoxCollider).center.y - (collider as BoxCollider).extents.y ,0);
		
		boundingDistance = maxX.x - minX.x;
		distanceBetweenColumns = boundingDistance/divisions;
		
		formationPositions = new Vector3[divisions * numberOfPrefabsPerFormation];
		holder = new ScalingIce[formationPositions.Length];
		float currentDivision = 0;
		float currentOffsetY = 0;
		for (int i = 0; i < formationPositions.Length; i++){
			// Every divisions points the row rises by one and the column resets; with divisions
			// 10, i = 23 lands in row 2, column 3.
			if(i % divisions == 0 && i != 0) {
				currentOffsetY += 1;
				currentDivision = 0;
				
			}
		
			formationPositions[i] = new Vector3(minX.x + distanceBetweenColumns * currentDivision, minX.y + distancePlacementFactorY *currentOffsetY, minX.z);
			formationPositions[i] = transform.TransformPoint(formationPositions[i]);
		currentDivision ++;
		SpawnIcicles(formationPositions[i], prefab, i);
		}
		
		randomizedSelection = new int[numberOfPrefabsPerFormation];
		for(int i = 0; i < randomizedSelection.Length; i++) {
			
			// Row start indices: with divisions 10 and 7 rows this holds 0, 10, … 60, so j plus an
			// entry picks column j of that row.
			randomizedSelection[i] = (i * divisions);
		}
		
		
	}




public IEnumerator EventTriggered() {
	if(isComplete != true) {
	if(started != true) {
		if(isTrigger != true) {
		collider.isTrigger = false;
	}else{
		collider.isTrigger = true;
	}
	
	
	started = true;
	int counter = 0;
	audio.Play();
	for(int j = 0; j < divisions; j++) { // for each formation
		counter = 0;
		while(counter < 3){
			yield return null;
			counter ++;
		}
		RandomizeBuiltinArray(randomizedSelection);
		for(int i = 0; i < randomizedSelection.Length; i++) {
			counter = 0;
			// Random.Range(1,5) on ints gives 1 to 4 and is drawn again at each check.
			while(counter < Random.Range(1,5)){
	yield return null;
	counter ++;
		}
		if(startScaled == true) {
			
		holder[j + randomizedSelection[i]].StartCoroutine(holder[j + randomizedSelection[i]].PulseOut());
		}else{
		holder[j + randomizedSelection[i]].StartCoroutine(holder[j + randomizedSelection[i]].PulseIn());
		}
		}
		
		
		}
		
		// Set once the last pulse is launched, not when the pulses finish.
		isComplete = true;
	}
	}
}

public void SpawnIcicles(Vector3 position, GameObject prefab, int offset) {
		if(Random.Range(1,3) == 1) {
		prefab = prefabOriginal;
		}else{
			prefab = prefab1;
		}
		
		holder[offset] = (Instantiate(prefab, new Vector3(position.x + Random.Range(-xVariance,xVariance), position.y + Random.Range (-yVariance,yVariance), position.z), Quaternion.Euler(transform.eulerAngles)) as GameObject).GetComponent<ScalingIce>();
		holder[offset].transform.Rotate(90, 0, 0);
		holder[offset].transform.Rotate(0, Random.Range(0f,360f),0);
		holder[offset].name = name + "_CreatedIce" + offset;
		if(startScaled != true) {
			
		// Recorded before the new ScalingIce's Start runs, which derives its pulse range from this
		// value.
		holder[offset].orignalScale = holder[offset].transform.localScale.x;
		holder[offset].transform.localScale = new Vector3(0,0,0);
		}
	}
public void RandomizeBuiltinArray(int[] arr) {
    for (int rv = arr.Length - 1; rv > 0; rv--) {
            int rp = Random.Range(0,rv);
            int t = arr[rv];
            arr[rv] = arr[rp];
            arr[rp] = t;
    }
}
}
