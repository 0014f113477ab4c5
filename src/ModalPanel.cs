/*
 * Shows a yes/no dialog reached through a static lookup. Choice and EndgameChoice each replace
 * both buttons' listeners with the caller's action followed by ClosePanel. A click therefore runs
 * the action and then hides the panel, and no listeners from earlier calls remain. EndgameChoice
 * also relabels the buttons and makes the panel appear only after delayInSeconds.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ModalPanel : MonoBehaviour 
{

	public Text question;
	public Button yesButton;
	public Button noButton;
	public GameObject modalPanelObject;
	private static ModalPanel modalPanel;
	
	
	
	public static ModalPanel Instance()
	{		
		// Unity's bool test treats a destroyed panel as missing, so the lookup runs again once the
		// cached panel is gone.
		if(!modalPanel)
		{
			modalPanel = FindObjectOfType(typeof(ModalPanel)) as ModalPanel;		
			if (!modalPanel)
				Debug.LogError("There needs to be one active modalpanel script on a gameobject in your scene!");		
            
			
		}

		Debug.Log("Modal panel set up");
		return modalPanel;
        		
	}
	
	public void EndgameChoice(string question, UnityAction yesEvent, UnityAction noEvent, float delayInSeconds)
	{
		Debug.Log("Starting open modal panel");
		modalPanelObject.gameObject.SetActive(true);

		yesButton.GetComponentInChildren<Text>().text = "Play again";
		noButton.GetComponentInChildren<Text>().text = "Quit";

		yesButton.onClick.RemoveAllListeners();
		yesButton.onClick.AddListener(yesEvent);
		yesButton.onClick.AddListener(ClosePanel);

		noButton.onClick.RemoveAllListeners ();
		noButton.onClick.AddListener(noEvent);
		noButton.onClick.AddListener(ClosePanel);

		this.question.text = question;

		yesButton.gameObject.SetActive(true);
		noButton.gameObject.SetActive(true);


		//Fai parte endgame choice
		modalPanelObject.gameObject.SetActive (false);
		// Invoke finds the method by its string name, so this string must match the method's name
		// exactly.
		Invoke ("EndGameChoideOnDelay", delayInSeconds);

	}

	private void EndGameChoideOnDelay()
	{
		modalPanelObject.gameObject.SetActive (true);
	}

	public void Choice(string question, UnityAction yesEvent, UnityAction noEvent)
	{

		modalPanelObject.gameObject.SetActive (true);

		yesButton.onClick.RemoveAllListeners();
		yesButton.onClick.AddListener(yesEvent);
		yesButton.onClick.AddListener(ClosePanel);

		noButton.onClick.RemoveAllListeners ();
		noButton.onClick.AddListener(noEvent);
		noButton.onClick.AddListener(ClosePanel);
	
		this.question.text = question;

		yesButton.gameObject.SetActive(true);
		noButton.gameObject.SetActive(true);
	}
	
	void ClosePanel()
	{
		modalPanelObject.gameObject.SetActive(false);
	}
	

}
