/*
 * Holds session state: a static isDead flag, experience gathered through AddExp, and a static
 * end-of-game callback. EndGame stops coroutines, marks the player dead, passes the experience to
 * LocalDataController and then calls the callback. Replay reloads the current scene.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;
using Random=UnityEngine.Random;

public class GameController: MonoBehaviour {
	public delegate void EndGameCallback();
    public static EndGameCallback EndGameCallbackMethod;

    /// <summary>
    /// The field is static, so its value outlives a scene reload, which is why Start resets it.
    /// </summary>
    public static bool isDead = false;
    void Start () {
		isDead = false;
	    Application.targetFrameRate = 120;
		currentTime = Time.fixedTime;
	}

    void Update () {
    }

    public virtual void AddExp(int amount){
        exp += amount;
    }

    public void EndGame()
    {
        StopAllCoroutines();
        isDead = true;
        LocalDataController.AddXPToPlayer(exp);
        // The callback is static and may be unassigned, so a null value is skipped.
        if (EndGameCallbackMethod != null)
		    EndGameCallbackMethod();
    }

    public void OnReplayClicked()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    private int exp;
	private float currentTime;
	
    public int Exp{
        get{
            return exp;
        }
    }
}
