/*
 * Fills a popup about one entry from fields set in the inspector: name, description and title
 * texts, up to five link buttons and a play button. OnPanelOpen must run each time the panel
 * opens. It shows each link button only when its use flag is set, wires it to open its URL with
 * Application.OpenURL, and makes the play button load gameSceneName.
 */
using UnityEngine;
using UnityEngine.UI;
public class People_Popup : MonoBehaviour
{

    public Text nameText, infoText, namePeopleText;
    public Button youtubeButton, twitterButton, vineButton, facebookButton,playButton,instagramButton;


    public string name;
    public string discription;
    public string gameSceneName;
	public string peopleName;

	//Sharing buttons
	public bool useInstagram = false;
    public bool useYoutube = true;
    public bool useTwitter = true;
    public bool useVine = true;
    public bool useFacebook = true;

	
	//Play button
	public bool showPlayButton=true;

	//Url
    public string youtubeURL;
    public string twitterURL;
    public string vineURL;
    public string facebookURL;
    public string instagramURL;

    private void Start()
    {
    }

    public void OnPanelOpen()
    {
        nameText.text = name;
        infoText.text = discription;
        namePeopleText.text = peopleName;

        // Disable button that is disabled
        EnableOrDisableButton(youtubeButton, useYoutube, OpenYoutube);
        EnableOrDisableButton(vineButton, useVine, OpenVine);

        EnableOrDisableButton(twitterButton, useTwitter, OpenTwitter);
        EnableOrDisableButton(facebookButton, useFacebook, OpenFacebook);

        EnableOrDisableButton(instagramButton,useInstagram,OpenInstagram);


        // Clearing before adding keeps repeated openings from stacking handlers that would load
        // the scene more than once.
        playButton.onClick.RemoveAllListeners();
        playButton.onClick.AddListener(OpenGame);
		playButton.gameObject.SetActive (showPlayButton);
    }

	//Callbacks of buttons
    void EnableOrDisableButton(Button button, bool enable, UnityEngine.Events.UnityAction actionOnClick)
    {
        button.gameObject.SetActive(enable);
        // Listeners added at runtime are removed even for a hidden button, and the handler is
        // added back only when enabled, so each button holds at most one handler from this class.
        button.onClick.RemoveAllListeners();
        if (enable)
        {
            button.onClick.AddListener(actionOnClick);
        }
    }


    void OpenTwitter()
    {
        Application.OpenURL(twitterURL);
    }

    void OpenInstagram()
    {
        Application.OpenURL(instagramURL);
    }

    void OpenFacebook()
    {
        Application.OpenURL(facebookURL);
    }

    void OpenYoutube()
    {
        Application.OpenURL(youtubeURL);   
    }

    void OpenVine()
    {
        Application.OpenURL(vineURL); 
    }

    void OpenGame()
    {
        Application.LoadLevel(gameSceneName);
    }
}
