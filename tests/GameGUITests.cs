/*
 * Checks the game GUI through DotUp and other scenes by sending the HostTest runner text commands
 * such as load, tap, hit, wait, frames, click and show. Tests read the text a Run call returns
 * after a trailing show, then check it alongside the captured log, PlayerPrefs and static fields
 * of the game classes. PlayAndDie is the shared path to the end screen. Tests that set static
 * flags or callbacks reset them themselves.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

/// <summary>The game GUI every game shares, through DotUp as the host builds it.</summary>
public class GameGUITests : HostTest
{
    /// <summary>Starts DotUp, scores one part and dies on a spike.</summary>
    string PlayAndDie()
    {
        // Tapping 360, 640, the middle of the stub's 720 by 1280 screen, starts play. Touching one
        // TerrainPart clone gives the single point the end-screen tests expect, and touching a
        // Spike clone ends the run.
        Run("load DotUp", "tap 360 640", "hit Player TerrainPart(Clone)", "wait 0.5", "hit Player Spike(Clone)");
        // Only this second Run's text is returned, so callers see the screen as it stands 1.1
        // seconds after the death.
        return Run("wait 1.1", "show");
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StartScreenTapShowsTheScoreAndAdsAreAskedForUnlessRemoved(bool adsRemoved)
    {
        // When ads stay on, the test instead checks that the host's pref command refuses to set
        // RemovedAllAds.
        if (adsRemoved) LocalDataController.RemoveAllAds();
        else Assert.StartsWith("pref refuses RemovedAllAds", Run("pref RemovedAllAds 1"));
        Assert.Contains("TapToStart: Tap to start", Run("load DotUp", "show"));
        // The log holds an ADController.ShowAd call from the load exactly when ads were not
        // removed.
        Assert.Equal(!adsRemoved, log.ToString().Contains("ADController.ShowAd"));

        string screen = Run("tap 360 640", "show");
        Assert.DoesNotContain("TapToStart", screen);
        Assert.Contains("InGameScore: 0", screen);
    }

    [Fact]
    public void StartScreenSetToShowOnlyOnceStaysHiddenWhenTheGameReloads()
    {
        // This static collection is emptied first so that entries left by earlier tests cannot
        // change whether the start screen shows.
        GlobalGameGUI.ShowTutorialScreen.Clear();
        Engine.AddScene("DotUpStartOnce", () =>
        {
            // The scene is built by calling the private static Scenes.DotUp through reflection,
            // and the new GlobalGameGUI is then set to show its start menu only once.
            typeof(Scenes).GetMethod("DotUp", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Script<GlobalGameGUI>().showStartMenuOnlyOnce = true;
        });
        Assert.Contains("TapToStart", Run("load DotUpStartOnce", "show"));
        Script<GlobalGameGUI>().ReloadGame(true);
        // The first load shows TapToStart, but after ReloadGame(true) and one frame play starts at
        // once with a score of 0.
        string screen = Run("frames 1", "show");
        Assert.DoesNotContain("TapToStart", screen);
        Assert.Contains("InGameScore: 0", screen);
    }

    [Fact]
    public void EndScreenShowsScoreSavesNewHighScoreAndGivesMoreXPForIt()
    {
        string screen = PlayAndDie();
        Assert.Contains("Score: Your Score: 1", screen);
        Assert.Contains("HighScore: High Score: 1", screen);
        Assert.Contains("Animator.SetTrigger EndScreen Enable", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore3"));
        Assert.Equal(20, PlayerPrefs.GetInt("PlayerXP"));
    }

    [Fact]
    public void EndScreenWithoutNewHighScoreKeepsItAndGivesFivePlusLevel()
    {
        PlayerPrefs.SetInt("HighScore3", 10);
        PlayerPrefs.SetInt("PlayerXP", 320);
        string screen = PlayAndDie();
        Assert.Contains("HighScore: High Score: 10", screen);
        Assert.Equal(10, PlayerPrefs.GetInt("HighScore3"));
        // At 320 XP the level is taken to be 2, so a run without a new high score adds 5 + 2. That
        // turns 320 into 327, and HighScore3 stays 10.
        Assert.Equal(320 + 5 + 2, PlayerPrefs.GetInt("PlayerXP"));
    }

    /// <summary>
    /// CBAD counts game ends. A count of 2 becomes 3 with no interstitial, and a count of 3 shows
    /// the interstitial and resets to 0. With ads removed, 3 stays 3 and nothing is shown.
    /// </summary>
    [Theory]
    [InlineData(false, 2, false, 3)]
    [InlineData(false, 3, true, 0)]
    [InlineData(true, 3, false, 3)]
    public void EveryFourthEndShowsTheInterstitialUnlessAdsAreRemoved(bool adsRemoved, int endsBefore, bool shown, int endsAfter)
    {
        if (adsRemoved) LocalDataController.RemoveAllAds();
        PlayerPrefs.SetInt("CBAD", endsBefore);
        PlayAndDie();
        Assert.Equal(shown, log.ToString().Contains("Chartboost.showInterstitial DotUp"));
        Assert.Equal(endsAfter, PlayerPrefs.GetInt("CBAD"));
    }

    [Fact]
    public void EndScreenButtonsOpenLinksReportTheScoreReplayAndLeave()
    {
        PlayAndDie();
        Run("click OpenTwitter", "click RateGame", "click PostLeaderBoardScore");
        // The stub's OpenURL only logs each link, and Social records the reported score per board,
        // here 1 for DotUp.
        Assert.Contains("Application.OpenURL https://twitter.com/sample_studio", log.ToString());
        Assert.Contains("Application.OpenURL http://itunes.apple.com/app/idYOUR_APP_ID", log.ToString());
        Assert.Equal(1, Social.reported["DotUp"]);

        // Replaying returns to the start screen in the same DotUp scene, with the static score
        // back at 0.
        Assert.Contains("TapToStart", Run("click ReloadGame(true)", "show"));
        Assert.Equal(0, GlobalGameGUI.score);
        Assert.Equal("DotUp", Application.loadedLevelName);

        PlayAndDie();
        Run("click GoToMainMenu");
        Assert.Equal("MainScene", Application.loadedLevelName);
        // From the main menu, continuing as guest and choosing FlatFlappy starts another game
        // whose score begins at 0.
        Assert.Contains("InGameScore: 0", Run("click ContinueAsGuest", "click FlatFlappy", "tap 360 640", "show"));
    }

    [Fact]
    public void RemoveAdsStaysUnpaidUntilThePurchaseCompletes()
    {
        PlayAndDie();
        // Clicking BuyRemoveAds leaves the button on screen and logs an unpaid purchase. Only
        // Unibiller.CompletePendingPurchase sets the removed-ads flag, after which the button is
        // gone from the screen.
        Assert.Contains("[BuyRemoveAds]", Run("click BuyRemoveAds", "show"));
        Assert.Contains("unpaid", log.ToString());
        Assert.False(LocalDataController.HasRemovedAllAds());

        Unibiller.CompletePendingPurchase();
        Assert.True(LocalDataController.HasRemovedAllAds());
        Assert.DoesNotContain("[BuyRemoveAds]", Run("show"));
    }

    [Fact]
    public void GameControllerEndGameAddsExpTimesTheRateAndCallsBack()
    {
        Run("load DotUp");
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        bool called = false;
        GameController.EndGameCallbackMethod = () => called = true;
        LocalDataController.SetDoubleXPRate(1);
        // With the double-XP rate set to 1, the 10 exp added here is stored as 20 PlayerXP by
        // EndGame.
        game.AddExp(10);
        game.EndGame();
        // The static callback is cleared straight after EndGame, before any assert can fail and
        // leave it set for later tests.
        GameController.EndGameCallbackMethod = null;
        Assert.True(called);
        Assert.True(GameController.isDead);
        Assert.Equal(20, PlayerPrefs.GetInt("PlayerXP"));

        game.OnReplayClicked();
        // A frame is run before checking because the stub's Application.LoadLevel loads only at
        // the end of a frame. Once the old object is destroyed, game == null holds through
        // Object's overloaded ==.
        Run("frames 1");
        Assert.True(game == null);
        Assert.Equal("DotUp", Application.loadedLevelName);
    }

    [Fact]
    public void CarJumpCameraFollowsItsTargetsHeightAndItsShakeSettles()
    {
        Run("load FrogGame");
        CarJumpCamera follower = Camera.main.GetComponent<CarJumpCamera>();
        GameObject frog = Find("Player");
        // The frog's own script is turned off and its velocity zeroed so it stays at (1, 6), and
        // 120 frames give the camera time to settle.
        frog.GetComponent<FrogGamePlayer>().enabled = false;
        frog.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        frog.transform.position = new Vector3(1f, 6f, 0f);
        Run("frames 120");
        // The camera follows only the height, keeping x at 0 and z at -10 while y reaches 6.
        Assert.Equal(0f, follower.transform.position.x);
        Assert.Equal(6f, follower.transform.position.y, 2);
        Assert.Equal(-10f, follower.transform.position.z, 2);

        follower.DoShake();
        Run("frames 2");
        // Two frames in, the shake is still running, and twenty more frames let it finish.
        Assert.True(follower.Shaking);
        Run("frames 20");
        Assert.False(follower.Shaking);
    }
}
