/*
 * Spawns terrain parts stacked upward by yPosIncrement, each through a coroutine, and queues them
 * so the oldest can be destroyed. Every second part gets a random obstacle as a child and gives no
 * score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DotUpTerrainGenerater : MonoBehaviour {

	public DotUpGCExtender bcgc;
	public Transform terrainPartPrefab;
	public Transform[] terrainPartsToAvoid;
	public float yPosIncrement = 3;
	Queue<Transform> terrainParts= new Queue<Transform>();
	public float yPos = 20;
	public float maxXScale;
	public float minXScale;
	int terrainIndex ;
	void Start () 
	{
		for(int i=0; i<5; i++)
		{
			GenerateTerrainPart();
		}
	}
	public void GenerateTerrainPartWithDelete()
	{ 
		if(terrainParts.Count>0)
		{
			Destroy(terrainParts.Dequeue().gameObject);
		}
		GenerateTerrainPart();
	}
	public void GenerateTerrainPart()
	{
		StartCoroutine(Randomize());
	}
	IEnumerator Randomize()
	{
		// Start's first four calls find the index at 0 to 3 and spawn at once; the fifth and later
		// wait a random 0 to 1 s, and read yPos only after that wait.
		if(terrainIndex > 3)
		{
			float randomTime = Random.Range(0, 1.0f);
			yield return new WaitForSeconds(randomTime);
		}

		terrainIndex ++;

		Transform clone = Instantiate(terrainPartPrefab);
	    clone.position += new Vector3(0, yPos, 0);
	    clone.GetComponent<DotUpTerrainPart>().setg = this;
		terrainParts.Enqueue(clone); 

		if(terrainIndex%2 == 0)
		{
			Transform cloneObs = Instantiate(terrainPartsToAvoid[Random.Range(0, terrainPartsToAvoid.Length)], clone.transform.position, Quaternion.identity) as Transform;
 		  	cloneObs.parent = clone;
			clone.GetComponent<DotUpTerrainPart>().addScore = false;
		}

	    yPos += yPosIncrement;

	}
}
