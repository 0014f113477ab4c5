/*
 * On start, scrolls the games list to its top and fills the level label and experience slider from
 * LocalDataController.GetLevelData.
 */
using UnityEngine;
using UnityEngine.UI;

public class Games : MonoBehaviour 
{
	public Slider slider;
	public Text levelTxt;

	public ScrollRect scrollGames;
	
	// Use this for initialization
	void Start () 
	{
		scrollGames.verticalNormalizedPosition = 1.0f;
		
		LevelData data 			= LocalDataController.GetLevelData ();
		levelTxt.text 			= "Level " + data.Level.ToString();
		slider.minValue 		= 0;
		// The slider spans only the current level, from 0 to the experience that level needs.
		slider.maxValue 		= data.ExpInNextLevel;
		slider.value 			= data.CurrentLevelExp;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
