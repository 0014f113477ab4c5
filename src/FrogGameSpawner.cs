/*
 * Builds a vertical column of terrain parts whose styles alternate between left and right. Start
 * places two side colliders just outside the view edges and fills a pool with random prefabs, all
 * inactive. It then spawns amountOfObjectsActive parts. Each SpawnTerrainPart activates one
 * inactive part whose style differs from the previous one, with any style allowed for the first
 * part. Spawn places it at the spawn point, shifted sideways against its style, and the spawn
 * height then rises by spawnPosYOffset.
 */
using UnityEngine;
using System.Collections.Generic;

public class FrogGameSpawner : MonoBehaviour
{
    public Transform[] terrainPrefabs;
    public float terrainYOffset;
    public float spawnPosYOffset;
    public int amountOfObjectsInPool = 10;
    public int amountOfObjectsActive = 4;
    public float xPosOffset = 2;

    public BoxCollider2D leftCol;
    public BoxCollider2D rightCol;

    List<Transform> terrainObjects = new List<Transform>();
    private Vector3 currenSpawnPos;
    private FrogGameTerrainPart.TerrainStyle previousTerrainStyle;
    private bool isFirstOne = true;
    public float minXPosOffset = 0.25f;


	// Use this for initialization
	void Start ()
	{
        // The right edge is taken as -left, which matches the view only when it is centered on x
        // 0.
        float left = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, 0)).x;
	    // Each collider is shifted out by half its width, so its inner face sits on the view edge.
	    Vector3 tempPosLeft = new Vector3(left - leftCol.bounds.size.x / 2f, leftCol.transform.position.y);
        Vector3 tempPosRight = new Vector3(-left + rightCol.bounds.size.x / 2f, rightCol.transform.position.y,rightCol.transform.position.z);
	    leftCol.transform.position = tempPosLeft;
	    rightCol.transform.position = tempPosRight;

        // currenSpawnPos starts at zero, so the first part sits at (0, terrainYOffset).
        currenSpawnPos.y += terrainYOffset;
        //TERRAIN
	    for (int i = 0; i < amountOfObjectsInPool; i++)
	    {
            Transform terrainPrefab = terrainPrefabs[Random.Range(0,terrainPrefabs.Length)];
	        terrainObjects.Add(Instantiate(terrainPrefab, Vector3.zero, terrainPrefab.rotation) as Transform);
	        terrainObjects[terrainObjects.Count-1].gameObject.SetActive(false);
	    }
	  
	    for (int i = 0; i < amountOfObjectsActive; i++)
	    {
            SpawnTerrainPart();
	    }

	}

	void Update ()
	{
	}

    public void SpawnTerrainPart() {
        if (isFirstOne)
        {
            // The first spawn takes pool entry 0, the first inactive one, so this seed equals that
            // part's style and the next part must differ from it.
            previousTerrainStyle = terrainObjects[0].GetComponent<FrogGameTerrainPart>().myTerrainStyle;
        }
        foreach (var tTransform in terrainObjects)
        {
            if (isFirstOne)
            {
                if (!tTransform.gameObject.activeInHierarchy)
                {
                    Spawn(tTransform);
                    isFirstOne = false;
                    break;
                }
            }
            else
            if (!tTransform.gameObject.activeInHierarchy && tTransform.GetComponent<FrogGameTerrainPart>().myTerrainStyle != previousTerrainStyle)
            {
                previousTerrainStyle = tTransform.GetComponent<FrogGameTerrainPart>().myTerrainStyle;
                Spawn(tTransform);
                break;
            }
        }
        currenSpawnPos.y += spawnPosYOffset;

    }

    void Spawn(Transform t)
    {
        t.gameObject.SetActive(true);
        t.transform.position = currenSpawnPos;
        // The first part stays centered. Later Left parts move right and Right parts move left,
        // each by a random 0.25 to 2 units with the defaults.
        if (!isFirstOne) {
            if (t.GetComponent<FrogGameTerrainPart>().myTerrainStyle == FrogGameTerrainPart.TerrainStyle.Left) {
                t.position = t.position + new Vector3(Random.Range(minXPosOffset, xPosOffset), 0, 0);
            }
            else {
                t.position = t.position - new Vector3(Random.Range(minXPosOffset, xPosOffset), 0, 0);
            }
        }
    }
}
