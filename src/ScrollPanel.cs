/*
 * Scrolls its object vertically by touch. Moving touches add their vertical movement to a target
 * position, and Update clamps that target between the starting height and maxYPos and eases toward
 * it each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ScrollPanel : MonoBehaviour
{
	//! Calculated for us
	public float minYPos;


	//! Set by us to your needs
	public float maxYPos;
	public float scrollSmoothness=5;
	public float deltaTrigger=30;

	public Image loadingBar;

	private Vector3 targetPos;
	private bool isLoading;

	void Start ()
	{
		targetPos = transform.position;
		// Because minYPos is the starting height, the panel can never settle below where it began.
		minYPos = transform.position.y;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (targetPos.y < minYPos) 
		{
			targetPos.y = minYPos;

		}

		if (targetPos.y > maxYPos) 
		{
			targetPos.y = maxYPos;

		}

		transform.position = Vector3.Lerp (transform.position, targetPos, Time.deltaTime * scrollSmoothness);

		Debug.Log (transform.position.y);

		if(!isLoading)
		{
			for (int i = 0; i < Input.touchCount; ++i)
			{
				Touch touch = Input.GetTouch(i);

			    if (touch.phase == TouchPhase.Moved) 
				{
					// Scales the touch movement by frame time over touch time; for example, 0.016
					// / 0.032 halves it. A zero or non-finite ratio falls back to 1.
					float percentDelta = Time.deltaTime / touch.deltaTime;

					if (percentDelta == 0 || float.IsNaN(percentDelta) || float.IsInfinity(percentDelta))
					{
						percentDelta = 1;
					}
					Vector2 deltaPosCorrect = touch.deltaPosition * percentDelta;
					targetPos += new Vector3 (0, deltaPosCorrect.y, 0);
				}

				else if (touch.phase == TouchPhase.Ended)
				{
					// A release that moved more than deltaTrigger adds a further deltaTrigger to
					// the target height.
					if (Mathf.Abs(touch.deltaPosition.y)>deltaTrigger)
					{
						//Cerco di applicare un ulteriore scroll minimale
						targetPos += new Vector3 (0, deltaTrigger, 0);
					}
				}


			}
		
		}

	}


	



}
