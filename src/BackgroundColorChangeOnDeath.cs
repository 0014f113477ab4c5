using UnityEngine;

/// <summary>
/// Turns the camera background to deathColor when the player dies.
/// </summary>
public class BackgroundColorChangeOnDeath : MonoBehaviour {

	public static BackgroundColorChangeOnDeath instance;
	public Camera backgroundCamera;
	public Color deathColor = Color.red;

	void Awake ()
	{
		instance = this;
	}

	public void ChangeColor()
	{
		backgroundCamera.backgroundColor = deathColor;
	}
}
