/*
 * Shows spikes on a terrain part until the player enters its trigger, then swaps in normal terrain
 * after 0.4 seconds. Parts with the Right style are mirrored by a 180-degree turn about Y.
 */
using UnityEngine;
using System.Collections;

public class FrogGameTerrainPart : MonoBehaviour
{
    public Transform[] spikes;
    public Transform normalTerrain;
    public enum TerrainStyle {Left, Right}
    public TerrainStyle myTerrainStyle;

    void Awake()
    {
        normalTerrain.gameObject.SetActive(false);

        foreach (var pTransform in spikes)
        {
            pTransform.gameObject.SetActive(true);
        }
    }

    void Start()
    {
        // Awake and Start run once per object, so reactivating a pooled part does not reset its
        // spikes or mirror it again.
        if (myTerrainStyle == TerrainStyle.Right)
        transform.rotation *= Quaternion.Euler(0,180,0);
    }

    void Update()
    {
    }

    IEnumerator Activate()
    {
        yield return new WaitForSeconds(.4f);

        normalTerrain.gameObject.SetActive(true);
        foreach (Transform t in spikes) {
            t.gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.tag == "Player")
        {
            StartCoroutine(Activate());
        }
    }

}
