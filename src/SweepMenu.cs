using UnityEngine;

public class SweepMenu : MonoBehaviour {
	public RectTransform scrollObject;
	public RectTransform contentObject;
	public float pullHandleSize = 5;
	public float onScreenSize = 2;
	public float closeSize = 1.33f;
	private int xInOffset;
	private int xOutOffset = 150;
	public float damping = 5; // How smooth the scrolling will be
	float targetXPosMax;
	float targetXPosMin;

	private MenuState menuState = MenuState.Closed;
	enum MenuState
	{
		Closed,
		Moving,
		Open
	}


	void Start () {
		// Offsets are fractions of screen width: on a 1080 wide screen, 540 fully open and 216
		// closed.
		xOutOffset = (int)(Screen.width / onScreenSize);
		xInOffset = (int)(Screen.width / pullHandleSize);
		targetXPosMin = xInOffset;
		targetXPosMax = xInOffset;
	}
	
	// Update is called once per frame
	void Update () {

		// Touches are followed only after OpeningMenu sets the Moving state.
		if(menuState == MenuState.Moving && Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch (0);
			if(touch.phase == TouchPhase.Moved)
			{
				// Drags past the open offset are ignored, holding the last in-range target.
				float tmpXPos = touch.position.x + xInOffset;
				if(tmpXPos <= xOutOffset)
				{
					targetXPosMax = tmpXPos;
					targetXPosMin = tmpXPos;
				}
				Debug.Log(targetXPosMax);
			}
			
			if(touch.phase == TouchPhase.Ended)
			{
				SetLocationOnTouchExit();
			}
		}


		// damping times the frame time is the Lerp fraction, so the menu eases toward the target.
		scrollObject.offsetMax  = new Vector2 (Mathf.Lerp (scrollObject.offsetMax.x, targetXPosMax, damping * Time.deltaTime), scrollObject.offsetMax.y);

		scrollObject.offsetMin = new Vector2 (Mathf.Lerp (scrollObject.offsetMin.x, targetXPosMin, damping * Time.deltaTime), scrollObject.offsetMin.y);

		if (menuState != MenuState.Moving){
			Debug.Log(menuState);
		}
		}
	
	public void OpeningMenu() // function to begin moving mneu ancor points
	{
		menuState = MenuState.Moving;
	}
	private void SetInsideValues()
	{
		targetXPosMax = xInOffset;
		targetXPosMin = xInOffset;
	}
	private void SetOutsideValues()
	{
		targetXPosMax = xOutOffset;
		targetXPosMin = xOutOffset;
	}
	public void SetLocationOnTouchExit() // function that is called when they stiop touching te screen
	{
		// With the defaults on a 1080 wide screen, the menu opens when its edge is at or past 216 +
		// (540 - 216) / 1.33, about 460.
		if (scrollObject.offsetMax.x >= xInOffset + (xOutOffset - xInOffset) / closeSize) {
			SetOutsideValues();
			menuState = MenuState.Open;
		} else {
			SetInsideValues();
			menuState = MenuState.Closed;
		}
	}
	
	public void OpenMenu() // when the menu button is clicked
	{
		SetOutsideValues();
		menuState = MenuState.Open;
	}

	public void CloseMenu() // when the menu button is clickef
	{
		SetInsideValues();
		menuState = MenuState.Closed;
	}
}
