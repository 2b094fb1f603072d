/*
 * A track piece that, each time it is enabled, converts its stored curve points to world space and
 * shows one randomly chosen item from each of its obstacle, decoration, enemy and coin lists.
 * MakeSmoothCurve separately samples a Bezier curve through a given array of control points.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PiecePrefab : MonoBehaviour {
	public Transform NextPath;
	public Transform NextPathRight;
	
	public TriggerState type;
    
	public List<Transform> Path = new List<Transform>();
	public List<Vector3> PathCurved = new List<Vector3>();
	public List<Vector3> PathCurvedFinal = new List<Vector3>();
	public GameObject StartNode;
	public GameObject EndNode;
    public GameObject EndRightNode;

	public float smoothness = 1f;

	public List<GameObject> Obstacles = new List<GameObject>();
	public List<GameObject> DecorationsLeftSide = new List<GameObject>();
	public List<GameObject> DecorationsRightSide = new List<GameObject>();
	public List<GameObject> DecorationsOnTrack = new List<GameObject>();
	public List<GameObject> Enemies = new List<GameObject>();
	public List<GameObject> Coins = new List<GameObject>();

	public float rotationoffest;
    public Transform reviveLookAt;
    public Transform nimusRevivePoint;

	public void OnEnable(){

      Init();
    }

    public void Init(){


        // Rebuilding from PathCurved each time, after clearing, keeps repeated enables from adding
        // duplicates or transforming already-world points a second time.
        PathCurvedFinal.Clear();
        PathCurvedFinal.AddRange(PathCurved.ToArray());

        for(int i = 0; i < PathCurvedFinal.Count; i++){

            PathCurvedFinal[i] = transform.TransformPoint(PathCurvedFinal[i]);

        }

        int objectNo;

        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1 and
        // exactly one item stays active; for an empty list the loop does nothing.
        objectNo = UnityEngine.Random.Range(0, Obstacles.Count);

        for (int i = 0; i < Obstacles.Count; i++){

            if(objectNo == i){

                Obstacles[i].SetActive(true);

            }
            else{

                Obstacles[i].SetActive(false);

            }

        }

        objectNo = UnityEngine.Random.Range(0,DecorationsLeftSide.Count);

        for (int i = 0; i < DecorationsLeftSide.Count; i++){

            if(objectNo == i){

                DecorationsLeftSide[i].SetActive(true);

            }
            else{

                DecorationsLeftSide[i].SetActive(false);
            }

        }

        objectNo=UnityEngine.Random.Range(0, DecorationsRightSide.Count);

        for(int i=0; i < DecorationsRightSide.Count; i++) {

            if(objectNo == i){

                DecorationsRightSide[i].SetActive(true);

            }
            else{
                
                DecorationsRightSide[i].SetActive(false);

            }

        }

        objectNo=UnityEngine.Random.Range(0, DecorationsOnTrack.Count);

        for (int i=0; i < DecorationsOnTrack.Count; i++){

            if(objectNo == i){

                DecorationsOnTrack[i].SetActive(true);

            }
            else{

                DecorationsOnTrack[i].SetActive(false);
            }

        }

        objectNo=UnityEngine.Random.Range(0, Enemies.Count);

        for (int i=0; i < Enemies.Count; i++){

            if (objectNo == i){

                Enemies[i].SetActive(true);

            }
            else{

                Enemies[i].SetActive(false);

            }

        }

        objectNo=UnityEngine.Random.Range(0,Coins.Count);

        for (int i=0; i < Coins.Count; i++){

            if (objectNo == i){

                Coins[i].SetActive(true);
                
                // Every direct child of the chosen coin group is re-activated so the group appears
                // whole again.
                foreach (Transform child in Coins[i].transform){

                    child.gameObject.SetActive(true);   

                }

            }
            else{

                Coins[i].SetActive(false);
            }

        }

    }

    /// <summary>
    /// Samples a Bezier curve by de Casteljau's method: for each t, repeated lerps of neighbouring
    /// points collapse the copy into points[0]. The curve starts at the first control point and
    /// ends at the last.
    /// </summary>
    public Vector3[] MakeSmoothCurve(Vector3[] arrayToCurve){
    List<Vector3> points;
    List<Vector3> curvedPoints;
    int pointsLength = 0;
    int curvedLength = 0;

    // Values below 1 are raised to 1 on the field itself, so the change persists.
    if(smoothness < 1.0f){
        smoothness = 1.0f;
    }

    pointsLength = arrayToCurve.Length;

    // Example: 4 points and smoothness 2 give curvedLength 7, so there are 8 samples at t = 0,
    // 1/7, ..., 1. An empty array gives -1, which the List constructor rejects with an exception.
    curvedLength = (pointsLength * Mathf.RoundToInt(smoothness)) - 1;
    curvedPoints = new List<Vector3>(curvedLength);

    float t = 0.0f;
    for(int pointInTimeOnCurve = 0;pointInTimeOnCurve < curvedLength+1;pointInTimeOnCurve++){
        t = Mathf.InverseLerp(0,curvedLength,pointInTimeOnCurve);

        points = new List<Vector3>(arrayToCurve);

        for(int j = pointsLength - 1;j > 0;j--){
            for(int i = 0;i < j;i++){
                points[i] = (1-t) * points[i] + t * points[i+1];
            }
        }

        curvedPoints.Add(points[0]);
    }

    return (curvedPoints.ToArray());
}

}
