/*
 * Replaces the current scene with the one whose name is passed in.
 */
using UnityEngine;

public class GamesSceneLoader : MonoBehaviour 
{
	public void LoadGame(string gameName)
	{
		Application.LoadLevel (gameName);

	}
}
