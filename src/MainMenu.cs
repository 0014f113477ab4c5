using UnityEngine;

public class MainMenu : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Skips login and goes straight to the scene named "Games".
	/// </summary>
	public void ContinueAsGuest()
	{
		Application.LoadLevel("Games");
	}
}
