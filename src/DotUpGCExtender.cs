/*
 * Holds the running score, raises it and asks the shared GUI to refresh the score text, and passes
 * game over to the shared GUI's end screen.
 */
using UnityEngine.UI;
using UnityEngine;

public class DotUpGCExtender : MonoBehaviour {

	public Text expText;

	public int score = 0;

	void Start () 
    {
		Physics2D.IgnoreLayerCollision(8, 9);
	}
	
	// Update is called once per frame
	void Update () 
    {
		
	}

	public void AddExp(int amount)
	{
		score += amount;
		StartCoroutine(GlobalGameGUI.Instance.UpdateScoreText());
    }  

    public void ShowEndGame(int score)
    {
	    GlobalGameGUI.Instance.ActivateEndScreen(1);
	}
}
