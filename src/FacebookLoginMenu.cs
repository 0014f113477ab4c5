/*
 * Turns a Facebook menu object on or off as a whole, or turns on or off its children named
 * "Loading_Icon" and "Facebook Login".
 */
using UnityEngine;

public class FacebookLoginMenu : MonoBehaviour 
{
	public ParseDBController databaseController;

	public FBHolder fbHolder;
	public GameObject facebook_menu;
	public GameObject main_menu;

	
	
	public void ShowFacebookMenu(bool enabled)
	{
		facebook_menu.gameObject.SetActive(enabled);
	}

	public void ShowFacebookLoadingIcon(bool enabled)
	{
		// FindChild looks only at direct children of facebook_menu, so the icon must sit right
		// under it.
		facebook_menu.transform.FindChild("Loading_Icon").gameObject.SetActive(enabled);
	}

	public void ShowFacebookLogin(bool enabled)
	{
		facebook_menu.transform.FindChild("Facebook Login").gameObject.SetActive(enabled);
	}
}
