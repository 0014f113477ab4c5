/*
 * Pools pipes and, once the first click arrives, spawns one pipe per interval moving upward from
 * spawnPos. Start fills the pool with inactive instances and publishes the static instance that
 * the player uses. SpawnPipe reuses the first inactive pipe, and when every pipe is active nothing
 * spawns that tick. A pipe returns to the pool when a Terrain-tagged collider reaches this
 * object's trigger. DisableAllPipes stops spawning and freezes every pooled pipe.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlatFlappySpawner : MonoBehaviour
{
    public Transform pipePrefab;
    public Transform spawnPos;
    public float secondsBetweenPipeSpawn = 2;
    public float pipeSpeed = 2;
    public float xPosOffsetRatio = 1.5f;
    public int amountOfObjectsInPool = 20;
    private float xPosOffsetSpawn;
    private List<Transform> poolObjects = new List<Transform>();
    public static FlatFlappySpawner instance;
    public Color[] pipeColors;
    private int pipeColorCount;
    public Color pipeColor;
    private bool hasBegun;

    void Start()
    {
        instance = this;
        xPosOffsetSpawn = xPosOffsetRatio;
        Debug.Log("Xpos offset: "+xPosOffsetSpawn);
        // pipeColors needs at least one entry, because index 0 is read here.
        pipeColor = pipeColors[0];
        for (int i = 0; i < amountOfObjectsInPool; i++)
        {
            //Create the object
            poolObjects.Add(Instantiate(pipePrefab));
            Transform t = poolObjects[poolObjects.Count - 1];
            t.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !hasBegun)
        {
            hasBegun = true;
            // The first spawn happens immediately and then every secondsBetweenPipeSpawn seconds.
            // The name string must match SpawnPipe, and CancelInvoke in DisableAllPipes uses the
            // same string.
            InvokeRepeating("SpawnPipe", 0, secondsBetweenPipeSpawn);
        }
    }

    private void SpawnPipe()
    {
        for (int i = 0; i < poolObjects.Count; i++)
        {
            if (!poolObjects[i].gameObject.activeInHierarchy)
            {
                pipeColorCount++;
                poolObjects[i].gameObject.SetActive(true);
                // By default each pipe lands at a random x within 1.5 units either side of
                // spawnPos.
                poolObjects[i].position = spawnPos.position + new Vector3(Random.Range(-xPosOffsetSpawn, xPosOffsetSpawn), 0, 0);
                poolObjects[i].GetComponent<Rigidbody2D>().velocity = new Vector2(0,pipeSpeed);
                // The counter counts spawns, so the first four pipes use pipeColors[0]. On spawns
                // 5, 10, 15 and so on a new random color is picked, which may repeat the old one.
                if (pipeColorCount %5 == 0)
                    pipeColor = pipeColors[Random.Range(0,pipeColors.Length)];
                for (int j = 0; j < poolObjects[i].childCount; j++)
                {
                    if (poolObjects[i].GetChild(j).GetComponent<SpriteRenderer>())
                        poolObjects[i].GetChild(j).GetComponent<SpriteRenderer>().color = pipeColor;
                }
                // The break limits each call to one pipe.
                break;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "Terrain")
        {
            // Deactivating the object makes it available to SpawnPipe again.
            col.gameObject.SetActive(false);
        }
    }

    public void DisableAllPipes()
    {
        CancelInvoke("SpawnPipe");
        for (int i = 0; i < poolObjects.Count; i++)
        {
            // With colliders off and velocity zero, the pipes stay visible but stop moving and
            // stop triggering the player.
            poolObjects[i].GetComponent<BoxCollider2D>().enabled = false;
            poolObjects[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
}
