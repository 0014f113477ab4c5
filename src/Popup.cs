/*
 * Drives a side menu whose horizontal scale runs from 0 (hidden) to 1 (open), with an overlay
 * whose alpha follows that scale. In Automatic mode Update eases the scale toward 0 or 1 according
 * to isHidden. A press in the left edge zone while hidden, or a hold on the left half while open,
 * switches to Manual mode, in which the scale follows the pointer. On release the menu settles
 * open if its scale is above 0.2, otherwise closed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 

public class Popup : MonoBehaviour 
{
	/// <summary>
	/// Being static, the state carries across scene loads, and the next Awake sets the scale
	/// straight to it.
	/// </summary>
	public static bool isHidden = true;
	private MoveControl moveControl;

	public ScrollRect[] scrollRectsToLock;
	public Button menuBtn;
	public Image overlayMain;
	public Color overlayColor;
	public Color normalColor;

	public float scalePopupScreenToFullscreen=0.5f;
	public float smoothnessPopUp 			 = 5.0f;

	private bool allowedToMoveWithManual     = true;

	enum MoveControl
	{
		Automatic,
		Manual
	}
	
	void Awake()
	{

		menuBtn.gameObject.SetActive (isHidden);
		
		TogglePopup (!isHidden);

		if (isHidden) 
		{
			transform.localScale = new Vector3 (0, 1, 1);
		}
		else 
		{
			transform.localScale = new Vector3 (1, 1, 1);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		
		// The alpha is half the scale, so a fully open menu gives an overlay alpha of 0.5.
		overlayColor.a =  transform.localScale.x / 2.0f;
		
		overlayMain.color = overlayColor;

		//Toggle Popup
		if (Input.GetMouseButtonDown(0) && isHidden) {
			// The press must start in the left tenth of the screen and below its top fifth; on a
			// 1000×2000 screen that means x < 100 and y < 1600, with y measured from the bottom.
			if(Input.mousePosition.x< Screen.width/10)
			{
				if (Input.mousePosition.y<Screen.height-Screen.height/5)
				{
					ToggleManual();							
				}
			}
		}

		
		if (Input.GetMouseButton(0)&& !isHidden) {
					if (Input.mousePosition.x<Screen.width/2) {

					if(allowedToMoveWithManual)
						ToggleManual();
					} 
		}

			if (moveControl == MoveControl.Automatic) {
					if (!isHidden) {
							transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (1, 1, 1), Time.deltaTime * smoothnessPopUp);
					} else {
							transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (0, 1, 1), Time.deltaTime * smoothnessPopUp);
					}
			} else if (moveControl == MoveControl.Manual) {
						if (Input.GetMouseButton (0)) {
								// percent is the pointer's x divided by the full menu width; with
								// a 1000 px screen and a factor of 0.5, maxWidth is 500, so x =
								// 250 gives 0.5.
								float maxWidth = Screen.width * scalePopupScreenToFullscreen;
								float percent = (100 / maxWidth) * Input.mousePosition.x;

								percent /= 100.0f;

								Debug.Log (percent);
								// Once fully open the menu stops following a finger beyond
								// maxWidth, but can still shrink; it never grows past fully open.
								if (percent < 1 || transform.localScale.x < 1) {
										transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (Mathf.Min (percent, 1), 1, 1), Time.deltaTime * smoothnessPopUp);
								}
						}
						if (Input.GetMouseButtonUp (0)) {
								ToggleAutomatic ();

								if (transform.localScale.x > 0.2f) {
										TogglePopup (true);
								} else {
										TogglePopup (false);
								}
						}
				}
	}

	public void AllowedToMoveManual(bool allowed)
	{
		allowedToMoveWithManual = allowed;
	}

	public void ToggleAutomatic()
	{
		this.moveControl = MoveControl.Automatic;

		foreach (ScrollRect rect in scrollRectsToLock) 
		{
			rect.enabled = true;
		}
	}

	public void ToggleManual()
	{
		this.moveControl = MoveControl.Manual;

		foreach (ScrollRect rect in scrollRectsToLock) 
		{
			rect.enabled = false;
		}
	}

	public void TogglePopup(bool enabled)
	{
		// Closing re-enables the locked scroll rects; opening leaves their state unchanged.
		if (!enabled)
		{
			foreach (ScrollRect rect in scrollRectsToLock)
			{
				rect.enabled = true;
			}
		}

		this.moveControl = MoveControl.Automatic;
		isHidden = !enabled;

		if (menuBtn) {
			menuBtn.gameObject.SetActive (isHidden);
		}
	}


	public void LoadSceneInstant(string sceneName)
	{
		Application.LoadLevel (sceneName);
	}

	public void LoadScene(string sceneName)
	{
		StartCoroutine (LoadSceneOnDelay (sceneName, 0.5f));
	}

	IEnumerator LoadSceneOnDelay(string sceneName,float seconds)
	{
		yield return new WaitForSeconds (0.5f);
		TogglePopup (false);
		yield return new WaitForSeconds (seconds);
		Application.LoadLevel (sceneName);
		StopAllCoroutines ();
	}
}
