/*
 * Shows the player's level and XP on a slider and animates newly earned XP. RefreshData starts the
 * bar at the current XP minus the pending amount, and Update fills it at that amount per second,
 * taking about one second, then clears the pending flag. Pressing Space adds 75 XP and refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour {
	public Slider slider;
	public Text currentXPTxt;
	public Text currentLevelTxt;
	public AudioSource audioSource;

	bool animate;
	float amountOfExpToAdd;
	float amountOfCurrentExp;

	// Use this for initialization
	void Start () {
		RefreshData ();
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyUp(KeyCode.Space)){
			LocalDataController.AddXPToPlayer(75);
			RefreshData();
		}

		if(animate == true){
			slider.value += amountOfExpToAdd * Time.deltaTime;
			if(slider.value >= amountOfCurrentExp){
				animate = false;
				LocalDataController.HasExpToAdd = false;
			}
		}

	}

	public void RefreshData(){
		LevelData levelData = LocalDataController.GetLevelData ();

		slider.minValue = 0;
		slider.maxValue = levelData.ExpInNextLevel;
		currentLevelTxt.text = levelData.Level.ToString ();
		currentXPTxt.text = levelData.CurrentLevelExp + "/" + levelData.ExpInNextLevel;

		amountOfCurrentExp = levelData.CurrentLevelExp;
		amountOfExpToAdd = LocalDataController.AmountOfExpToAdd;
		// With 50 current XP and 20 pending, the bar starts at 30.
		slider.value = levelData.CurrentLevelExp - amountOfExpToAdd;

		animate = true;

		if(amountOfExpToAdd > 0){
			audioSource.Play();
		}
	}
}
