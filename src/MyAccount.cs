/*
 * Shows the stored username and level progress. It reloads them at start, after the username popup
 * confirms a name, after all PlayerPrefs are cleared, and after debug experience is added.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyAccount : MonoBehaviour 
{
	public UserNamePopup usernamePanel;
	public Text levelTxt;
	public Text currentXPTxt;
	public Text nameText;
	public Slider slider;
	// Use this for initialization
	void Start () 
	{
		RefreshData ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void RefreshData()
	{
		nameText.text 			= PlayerPrefs.GetString("Username");
		LevelData data 			= LocalDataController.GetLevelData ();
		levelTxt.text 			= data.Level.ToString();
		slider.minValue 		= 0;
		slider.maxValue 		= data.ExpInNextLevel;
		slider.value 			= data.CurrentLevelExp;
		currentXPTxt.text 		= data.CurrentLevelExp + "/" + data.ExpInNextLevel;
	}

	public void ResetData()
	{
		// DeleteAll clears every PlayerPrefs key, so the refreshed display shows an empty name,
		// level 0 and 0/80.
		PlayerPrefs.DeleteAll ();

		RefreshData ();
	}

	public void OpenUsernamePanel()
	{
		usernamePanel.PopUpUserNameChange (RefreshData);
	}

	public void AddExpDebug()
	{
		LocalDataController.AddXPToPlayer (50);
		RefreshData ();
	}
}
