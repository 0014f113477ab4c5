using UnityEngine;
using UnityEngine.UI; 

public class Store : MonoBehaviour 
{
	public ScrollRect[] scrollsRectToReset;

	// Use this for initialization
	void Start () 
	{
		// Each listed scroll view starts at the top when the store opens.
		foreach (ScrollRect scrollRect in scrollsRectToReset) 
		{
			scrollRect.verticalNormalizedPosition = 1.0f;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
