/*
 * Controls the start screen, in-round score and end screen. Start sets the static instance, sets
 * up billing and ads, hides the remove-ads button once bought and decides whether the start screen
 * shows; a click in Update dismisses it. UpdateScoreText raises the static score that Game feeds
 * on level-ups and star pickups. ActivateEndScreen awards experience, updates the per-level high
 * score and schedules ShowEndScreenDelay, which may show an interstitial, enables the blur and
 * reveals the end panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GlobalGameGUI : MonoBehaviour {
	/// <summary>
	/// Assigned in Start rather than Awake, so Instance stays null until this component's Start has
	/// run.
	/// </summary>
	private static GlobalGameGUI instance;
    public Transform startScreen;
    public Transform endGame;
    public Text scoreText;
    public Text highscoreText;
    public Text inGamescoreText;
    /// <summary>
    /// Static, so the round score survives ReloadGame unless it is asked to reset; GoToMainMenu
    /// always zeroes it.
    /// </summary>
    public static int score;

    public bool showStartMenuOnlyOnce;
    /// <summary>
    /// Static, so its once-per-level flags last across scene loads for the rest of the app's run.
    /// </summary>
    public static Dictionary<string, int> ShowTutorialScreen = new Dictionary<string, int>();
    
    public Button shareButton;
    public Button rateButton;

    public SoundController startSound;
    public SoundController midSound;
    public SoundController endSound;
    private PurchasableItem removeAds = new PurchasableItem();
    public Button removeAdsButton;
    private Blur cameraBlur;


    public static GlobalGameGUI Instance
    {
        get { return instance; }
    }
    // Use this for initialization
    void Start () {
		instance = this;
        Unibiller.Initialise();
        AppLovin.PreloadInterstitial();
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onBillerReady += onBillerReady;
        removeAds.Id = "355778387";        

		if (!LocalDataController.HasRemovedAllAds ()) {
			ADController.ShowAd ();
		}

		// A nonzero purchase count means the remove-ads item was already bought, so the button is
		// hidden.
		if(Unibiller.GetPurchaseCount(removeAds.Id) != 0)
		{
			removeAdsButton.gameObject.SetActive(false);
		}
		
		// The blur is optional; it stays off during play and is turned on behind the end screen.
		cameraBlur = Camera.main.GetComponent<Blur>();
		if(cameraBlur)
		{
			cameraBlur.enabled = false;
        }

        Application.targetFrameRate = 120;

        if (showStartMenuOnlyOnce)
        {
            // The key is per loaded level index and the dictionary is static, so each level shows
            // its start menu once, even when the scene reloads.
            if (ShowTutorialScreen.ContainsKey("StartMenu" + Application.loadedLevel) && ShowTutorialScreen["StartMenu"+Application.loadedLevel]==1)
            {
                // On a return visit to this level, play starts at once with the score visible.
                startScreen.gameObject.SetActive(false);
                endGame.gameObject.SetActive(false);
                inGamescoreText.gameObject.SetActive(true);
            }
            else
            {
                ShowTutorialScreen.Add("StartMenu" + Application.loadedLevel, 1);
                startScreen.gameObject.SetActive(true);
                endGame.gameObject.SetActive(false);
            }
        }
        else
        {
            startScreen.gameObject.SetActive(true);
            endGame.gameObject.SetActive(false);
            inGamescoreText.gameObject.SetActive(false);
        }
        inGamescoreText.text = score.ToString();
    }
    // Update is called once per frame
    void Update () {
	    if(startScreen.gameObject.activeInHierarchy)
        {
            // Any left click or tap dismisses the start screen and plays the start sound.
            if (Input.GetMouseButtonDown(0))
            {
				if(cameraBlur)
				{
					cameraBlur.enabled = false;
				}
                startScreen.gameObject.SetActive(false);
                inGamescoreText.gameObject.SetActive(true);
                startSound.PlaySound();
            }
        }
	}

    public IEnumerator UpdateScoreText()
    {
        score++;
        yield return new WaitForSeconds(0.3f);
        inGamescoreText.text = score.ToString();

        // Random.Range with ints excludes the top, so values run 0 to 99 and 26 of them pass:
        // about a 26% chance of the mid sound on every fifth point.
        if(score%5==0 && Random.Range(0,100)<=25)
        {            
            midSound.PlaySound();
        }
    }

    public void ActivateEndScreen(float delay)
    {
        endSound.PlaySound();
        scoreText.text = "Your Score: " + score.ToString();
        var highscore = PlayerPrefs.GetInt("HighScore"+Application.loadedLevel);
        highscoreText.text = "High Score: "+ highscore;
        var levelData = LocalDataController.GetLevelData();
        if (highscore<score)
        {
            Debug.Log("BEAT HIGHSCORE");
            // XP is 20 plus the player's level on a new high score, otherwise 5 plus the level; at
            // level 3 that is 23 or 8.
            LocalDataController.AddXPToPlayer(20 + levelData.Level);
            PlayerPrefs.SetInt("HighScore"+Application.loadedLevel, score);
            highscoreText.text = "High Score: "+score.ToString();
            
        }
        else
        { LocalDataController.AddXPToPlayer(5 + levelData.Level); }
        Invoke("ShowEndScreenDelay", delay);
        
    }
			
	void ShowEndScreenDelay()
	{		
		if(!LocalDataController.HasRemovedAllAds())
		{
			// Persistent count of end screens: the first, second and third show nothing, and the
			// fourth shows an interstitial and resets the count to 0.
			int cbCount = PlayerPrefs.GetInt("CBAD");
			cbCount += 1;
			PlayerPrefs.SetInt("CBAD", cbCount);
			
			if(cbCount >= 4)
			{
				ChartboostSDK.CBLocation location = ChartboostSDK.CBLocation.locationFromName(Application.loadedLevelName);
                ChartboostSDK.Chartboost.showInterstitial(location);
				PlayerPrefs.SetInt("CBAD", 0);

			}	
		}
		
		if(cameraBlur)
		{
			cameraBlur.enabled = true;
		}

        inGamescoreText.gameObject.SetActive(false);
        startScreen.gameObject.SetActive(false);
        endGame.gameObject.SetActive(true);
        endGame.GetComponent<Animator>().SetTrigger("Enable");
    }
    public void OpenTwitter()
    {
        Application.OpenURL("https://twitter.com/sample_studio");
    }

    public void ReloadGame(bool resetScore)
    {
        if (resetScore)
        {
            score = 0;
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    public void GoToMainMenu()
    {
        score = 0;
        Application.LoadLevel("MainScene");
    }

    public void RateGame()
    {
        Application.OpenURL("http://itunes.apple.com/app/idYOUR_APP_ID");
    }

    public void PostLeaderBoardScore() {
        // Each game's leaderboard is named after its scene.
        Social.ReportScore(score, Application.loadedLevelName, success => Debug.Log("ReportScore: " + success));
    }

    public void BuyRemoveAds()
    {
        Unibiller.initiatePurchase(removeAds);
    }

    void onPurchased(PurchaseEvent e)
    {


        if (e.PurchasedItem == removeAds)
        {
            LocalDataController.RemoveAllAds();
            removeAdsButton.gameObject.SetActive(false);

        }
    }

    void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
    }
}
