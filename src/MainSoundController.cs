/*
 * Two buttons set the global audio volume to off or full and save the choice in the Volume pref.
 * UpdateUI highlights the matching button by reading that pref, and since a missing key reads 0, a
 * first launch shows the off highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainSoundController : MonoBehaviour {
    public Button onButton;
    public Button offButton;
	public Image offHighlight;
	public Image onHighlight;

	// Use this for initialization
	void Start () {
		onButton.onClick.AddListener(OnOnClicked);
		offButton.onClick.AddListener(OnOffClicked);
		UpdateUI();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnOffClicked()
	{
		PlayerPrefs.SetFloat("Volume",0.0f);
		AudioListener.volume = 0.0f;
		UpdateUI();
	}

	public void OnOnClicked()
	{
		PlayerPrefs.SetFloat("Volume",1.0f);
		AudioListener.volume = 1.0f;
		UpdateUI();
	}

	public void UpdateUI()
	{
		if(PlayerPrefs.GetFloat("Volume") == 0.0f)
		{
			offHighlight.gameObject.SetActive(true);
			onHighlight.gameObject.SetActive(false);
		}
		else
		{
			offHighlight.gameObject.SetActive(false);
			onHighlight.gameObject.SetActive(true);
		}
	}
}
