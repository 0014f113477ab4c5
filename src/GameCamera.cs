/*
 * Makes a single camera follow the player along z, setting its z to the player's z plus the offset
 * every frame; x and y have the offset's x and y added on each frame.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public static GameCamera Instance { get; set; }
    public Transform CurrentTransform { get; set; }
    public Vector3 m_cameraOffset = Vector3.zero;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(this);
            return;
        }
        Instance = this;
        CurrentTransform = this.transform;
    }
    void Update()
    {
        if (Instance != this)
        {
            return;
        }

        if (Player.Instance)
        {
            transform.position = new Vector3((transform.position.x + m_cameraOffset.x), (transform.position.y + m_cameraOffset.y), (Player.Instance.transform.position.z + m_cameraOffset.z));
        }
    }
}
