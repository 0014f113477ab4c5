using UnityEngine;

/// <summary>
/// Holds size settings for GUI textures; its Start and Update do nothing.
/// </summary>
public class SlideController : MonoBehaviour
{
	
	public GUITexture[] gameTextures;
	public Vector2 maxSize;
    public Vector2 minSize;
	public float sizeSmoothness = 5;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
