/*
 * Asks for the next terrain part the first time a Player-tagged collider enters, and scores one
 * point unless this part holds an obstacle.
 */
using UnityEngine;

public class DotUpTerrainPart : MonoBehaviour {

	public DotUpTerrainGenerater setg;
	bool passed;
	public bool addScore = true;

	void Awake () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.transform.tag == "Player" && !passed)
		{
			passed = true;
			setg.GenerateTerrainPart();
			if(addScore){
			setg.bcgc.AddExp(1);
			}
		}
	}
}
