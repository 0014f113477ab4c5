/*
 * Asks the player for a username stored under the PlayerPrefs key "Username". Start opens the
 * popup after popUpTime seconds, only when no name is stored and without a close button.
 * PopUpUserNameChange opens it with a close button and a callback. OnCreateClicked saves a valid
 * name, hides the popup and runs the callback from the latest PopUpUserNameChange call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserNamePopup : MonoBehaviour 
{
	public Transform usernamePopup;

	public Text usernameText;
	public Text warningText;

	public GameObject closeButton;
	public InputField inputField;
	public float popUpTime=3;

	private UnityEngine.Events.UnityEvent OnCreateClickedEvent=new UnityEngine.Events.UnityEvent();
	
	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = 120;

		if (!PlayerPrefs.HasKey ("Username")) 
		{
			// Invoke calls PopUpUsername by its string name after popUpTime seconds.
			Invoke ("PopUpUsername", popUpTime);
		}
	}

	private void OnLoginCallBack(bool succes)
	{	
		if (succes)
		{

		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void PopUpUsername()
	{

		closeButton.SetActive (false);
		usernamePopup.gameObject.SetActive (true);
		TouchScreenKeyboard.Open (string.Empty);
		inputField.ActivateInputField ();
		inputField.Select ();



	}

	public void PopUpUserNameChange(UnityEngine.Events.UnityAction onCreateClicked)
	{
		// Clearing first means only the newest callback runs.
		OnCreateClickedEvent.RemoveAllListeners ();

		OnCreateClickedEvent.AddListener (onCreateClicked);
		closeButton.SetActive (true);
		usernamePopup.gameObject.SetActive (true);
		TouchScreenKeyboard.Open (string.Empty);
		inputField.ActivateInputField ();
		inputField.Select ();
	}

	public void OnCreateClicked()
	{
		string name = usernameText.text;

		// Names of three characters or fewer show the warning and keep the popup open; for
		// example, "Bob" fails and "Bobby" passes.
		if (name == null || name == string.Empty || name.ToCharArray ().Length<=3)
		{
			warningText.text = "Name must contain at least 4 characters.";
		}

		else
		{
			PlayerPrefs.SetString ("Username", name);
			usernamePopup.gameObject.SetActive (false);


			OnCreateClickedEvent.Invoke();
		}
	}
}
