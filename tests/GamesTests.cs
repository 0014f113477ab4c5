/*
 * Drives the games hub scene through the host's text commands and checks what it shows, what it
 * stores in PlayerPrefs and what it logs. Each test loads a scene with Run, reaches the live
 * scripts with Script<T>() and then asserts on their fields, on the screen text from "show" or on
 * the captured error log. The same level arithmetic recurs throughout: 500 XP reads as level 2
 * with 180 of 400, because level 0 spans 80 XP and level 1 spans 240, so level 2 starts at 320.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The games hub as the host builds it.</summary>
public class GamesTests : HostTest
{
    public GamesTests()
    {
        // Popup.isHidden is static and the base constructor does not reset it, so each test sets
        // it here to start with the side menu closed, whatever the previous test left behind.
        Popup.isHidden = true;
    }

    [Fact]
    public void GuestButtonOpensTheHubWithLevelAndProgressAndTheGamesAtTheTop()
    {
        PlayerPrefs.SetInt("PlayerXP", 500);
        string screen = Run("load MainScene", "click ContinueAsGuest", "show");
        Assert.Equal("Games", Application.loadedLevelName);
        Assert.Contains("LevelText: Level 2", screen);
        Assert.Contains("LevelSlider: 180/400", screen);
        // A verticalNormalizedPosition of 1 is the top of a ScrollRect, so the game list must open
        // scrolled to its first entry.
        Assert.Equal(1f, Script<Games>().scrollGames.verticalNormalizedPosition);
    }

    [Fact]
    public void StoreScrollViewsStartAtTheTop()
    {
        Run("load Games");
        foreach (ScrollRect scroll in Script<Store>().scrollsRectToReset)
            Assert.Equal(1f, scroll.verticalNormalizedPosition);
    }

    [Theory]
    [InlineData("Runner")]
    [InlineData("DotUp")]
    [InlineData("FlatFlappy")]
    [InlineData("FrogGame")]
    public void EachGameButtonLoadsItsGame(string game)
    {
        Run("load Games", "click " + game);
        Assert.Equal(game, Application.loadedLevelName);
    }

    [Fact]
    public void SideMenuOpensAndClosesByButtonAndDragWithTheOverlay()
    {
        Run("load Games");
        Popup popup = Script<Popup>();
        Run("click TogglePopup(true)", "wait 1");
        // Precision 1 compares to one decimal, which allows the animation to stop slightly short
        // of its end after one second. Scale 1 and an overlay alpha of 0.5 mark the fully open
        // menu.
        Assert.Equal(1f, popup.transform.localScale.x, 1);
        Assert.Equal(0.5f, popup.overlayMain.color.a, 1);
        // Once the menu is open, its open button is no longer listed on screen.
        Assert.DoesNotContain("[TogglePopup(true)]", Run("show"));

        // Dragging from x 300 to x 10 over 90 frames closes the menu and leaves its scale at 0.
        Run("drag 300 640 10 640 90", "wait 1");
        Assert.True(Popup.isHidden);
        Assert.Equal(0f, popup.transform.localScale.x, 1);

        // Pressing at the left edge already disables the game list's scrolling, so the list does
        // not move while the menu is dragged out. The drag that opens the menu turns scrolling
        // back on.
        Run("press 10 640");
        Assert.False(Script<Games>().scrollGames.enabled);
        Run("drag 10 640 300 640 20", "wait 1");
        Assert.False(Popup.isHidden);
        Assert.True(Script<Games>().scrollGames.enabled);

        Run("click TogglePopup(false)", "wait 1");
        Assert.Equal(0f, popup.overlayMain.color.a, 1);
    }

    [Fact]
    public void SideMenuLoadSceneClosesThenLoadsAndLoadSceneInstantLoadsAtOnce()
    {
        // Half a second after LoadScene the menu is closed but the hub is still loaded. The new
        // scene arrives by 1.1 seconds, while LoadSceneInstant switches scenes within the same
        // command.
        Run("load Games", "click TogglePopup(true)", "click LoadScene(MainScene)", "wait 0.6");
        Assert.True(Popup.isHidden);
        Assert.Equal("Games", Application.loadedLevelName);
        Run("wait 0.5");
        Assert.Equal("MainScene", Application.loadedLevelName);

        Run("load Games", "click LoadSceneInstant(MainScene)");
        Assert.Equal("MainScene", Application.loadedLevelName);
    }

    [Fact]
    public void SweepMenuFollowsTheDragAndSettlesByTheThresholdOrItsButtons()
    {
        Run("load Games", "wait 2");
        RectTransform panel = Script<SweepMenu>().scrollObject;
        // 144 is the panel's closed right edge and 360 its open one. A drag of 80 pixels over 4
        // frames springs back closed, while a drag of 196 pixels settles open, so the threshold
        // lies between those two distances.
        Assert.Equal(144f, panel.offsetMax.x, 0);
        Run("click OpeningMenu", "press 20 640", "drag 20 640 100 640 4", "wait 2");
        Assert.Equal(144f, panel.offsetMax.x, 0);
        Run("click OpeningMenu", "drag 20 640 216 640 60", "wait 2");
        Assert.Equal(360f, panel.offsetMax.x, 0);

        // The buttons are checked through offsetMin, which the test expects at the same 144 and
        // 360 once the panel is at rest.
        Run("click SweepMenu.CloseMenu", "wait 2");
        Assert.Equal(144f, panel.offsetMin.x, 0);
        Run("click SweepMenu.OpenMenu", "wait 2");
        Assert.Equal(360f, panel.offsetMin.x, 0);
    }

    [Fact]
    public void PullMenuShowsItsBackgroundAndFiresTheTriggers()
    {
        Run("load Games");
        Transform background = Script<PullMenuFinal>().background;
        Assert.False(background.gameObject.activeSelf);
        // The Close trigger is already in the log straight after loading, so the pull menu closes
        // itself when the scene starts.
        Assert.Contains("Animator.SetTrigger PullMenu Close", log.ToString());
        Run("click PullMenuFinal.OpenMenu");
        Assert.True(background.gameObject.activeSelf);
        Assert.Contains("Animator.SetTrigger PullMenu Open", log.ToString());
        Run("click PullMenuFinal.CloseMenu");
        Assert.False(background.gameObject.activeSelf);
    }

    [Fact]
    public void ScrollPanelFollowsTheTouchAddsTheFlickAndStaysWithinItsRange()
    {
        Run("load Games");
        Transform panel = Script<ScrollPanel>().transform;
        // Positions are world y values. The second drag is longer and faster, and it expects the
        // earlier 190 plus 360 plus 30. A long downward drag stops at 0 and two quick upward drags
        // stop at 1000, the two ends of the panel's range.
        Run("drag 360 300 360 500 20", "wait 2");
        Assert.Equal(190f, panel.position.y, 0);
        Run("drag 360 300 360 700 10", "wait 2");
        Assert.Equal(190f + 360f + 30f, panel.position.y, 0);
        Run("drag 360 1200 360 100 50", "wait 2");
        Assert.Equal(0f, panel.position.y, 0);
        Run("drag 360 100 360 1200 2", "drag 360 100 360 1200 2", "wait 3");
        Assert.Equal(1000f, panel.position.y, 0);
    }

    [Fact]
    public void MyAccountShowsTheDataRenamesAddsDebugExpAndResets()
    {
        PlayerPrefs.SetString("Username", "Alice");
        PlayerPrefs.SetInt("PlayerXP", 500);
        string screen = Run("load Games", "show");
        Assert.Contains("AccountName: Alice", screen);
        Assert.Contains("AccountLevel: 2", screen);
        Assert.Contains("AccountXP: 180/400", screen);

        // The panel opened from the hub has a Close button, unlike the first-run name popup
        // checked in MainSceneTests.
        Assert.Contains("[Close]", Run("click OpenUsernamePanel", "show"));
        Assert.Contains("AccountName: Bobby", Run("type UsernameInput Bobby", "click OnCreateClicked", "show"));
        // AddExpDebug raises the in-level XP from 180 to 230, a gain of 50.
        Assert.Contains("AccountXP: 230/400", Run("click AddExpDebug", "show"));

        // ResetData brings the XP back to level 0 with its span of 80 and deletes the saved name.
        screen = Run("click ResetData", "show");
        Assert.Contains("AccountLevel: 0", screen);
        Assert.Contains("AccountXP: 0/80", screen);
        Assert.False(PlayerPrefs.HasKey("Username"));
    }

    [Theory]
    [InlineData("", false)]
    [InlineData("Bob", false)]
    [InlineData("Anna", true)]
    public void NamesNeedAtLeastFourCharacters(string name, bool saved)
    {
        // Three letters are refused and four are accepted, so four is the lower bound; an empty
        // name is refused as well.
        Run("load Games", "click OpenUsernamePanel", "type UsernameInput \"" + name + "\"", "click OnCreateClicked");
        Assert.Equal(saved, PlayerPrefs.HasKey("Username"));
    }

    [Fact]
    public void XPBarFillsThePendingGainAndSpaceAddsSeventyFive()
    {
        // The 40 XP is queued before the hub loads. On load the bar starts between 0 and 1 and
        // plays its sound. After 1.1 seconds it has filled to 40 and the queued gain is cleared.
        LocalDataController.AddXPToPlayer(40);
        Run("load Games");
        Slider bar = Script<SliderController>().slider;
        Assert.InRange(bar.value, 0f, 1f);
        Assert.Contains("AudioSource.Play SliderController", log.ToString());
        Run("wait 1.1");
        Assert.Equal(40f, bar.value, 0);
        Assert.False(LocalDataController.HasExpToAdd);
        Assert.Equal(0, LocalDataController.AmountOfExpToAdd);

        // Space adds 75 to the stored 40, giving 115. At level 1 that reads 115 − 80 = 35 of 240.
        Assert.Contains("XPText: 35/240", Run("key Space", "show"));
        Assert.Equal(115, PlayerPrefs.GetInt("PlayerXP"));
    }

    [Fact]
    public void DailyPrizeLoadsThenShowsThePrizeOrTheErrorWithRefresh()
    {
        Run("load Games");
        DailyPrize prize = Script<DailyPrize>();
        // Until the prize arrives, only the loading image shows and the refresh button is hidden.
        // After 1.1 seconds the name, the info and a sprite whose texture is 1 pixel wide appear.
        Assert.True(prize.loadingImage.gameObject.activeSelf);
        Assert.DoesNotContain("[RefreshPrize]", Run("show"));
        string screen = Run("wait 1.1", "show");
        Assert.Contains("PrizeName: Double XP", screen);
        Assert.Contains("PrizeInfo: Earn double XP in every game today.", screen);
        Assert.Contains("[RefreshPrize]", screen);
        Assert.Equal(1, prize.prizeImage.sprite.texture.width);
        Assert.False(prize.loadingImage.gameObject.activeSelf);

        // Clearing the controller's prize makes the next refresh fail. The old prize text
        // disappears at once, and after the same 1.1 seconds the error text replaces it, with
        // refresh offered again.
        prize.dbController.dailyPrize = null;
        Assert.DoesNotContain("PrizeName", Run("click RefreshPrize", "show"));
        screen = Run("wait 1.1", "show");
        Assert.Contains("PrizeError: The prize could not be loaded.", screen);
        Assert.Contains("[RefreshPrize]", screen);
    }

    [Fact]
    public void PeoplePopupFillsItsTextsShowsEnabledLinksAndPlaysTheGame()
    {
        string screen = Run("load Games", "click OnPanelOpen", "show");
        Assert.Contains("PeopleTitle: DotUp", screen);
        Assert.Contains("PeopleName: Sample Studio", screen);
        // Links appear as buttons only when enabled; for this sample the Instagram link is not.
        foreach (string link in new[] { "[Youtube]", "[Twitter]", "[Vine]", "[Facebook]", "[Play]" }) Assert.Contains(link, screen);
        Assert.DoesNotContain("[Instagram]", screen);

        Run("click Twitter");
        Assert.Contains("Application.OpenURL https://twitter.com/sample_studio", log.ToString());
        Run("click Play");
        Assert.Equal("DotUp", Application.loadedLevelName);
    }

    [Fact]
    public void ModalPanelRunsTheChosenActionAndCloses()
    {
        Run("load Games");
        string chosen = null;
        // Choice takes the question and one action per answer. Clicking Yes runs only that action
        // and closes the panel.
        ModalPanel.Instance().Choice("Leave?", () => chosen = "yes", () => chosen = "no");
        Assert.Contains("Question: Leave?", Run("show"));
        Run("click Yes");
        Assert.Equal("yes", chosen);
        Assert.DoesNotContain("Question", Run("show"));

        // The last argument delays the panel: it is still hidden one frame later and shows after
        // one second, with its buttons relabelled Play again and Quit.
        ModalPanel.Instance().EndgameChoice("Again?", () => chosen = "again", () => chosen = "quit", 1f);
        Assert.DoesNotContain("Question", Run("frames 1", "show"));
        string screen = Run("wait 1", "show");
        Assert.Contains("YesText: Play again", screen);
        Assert.Contains("NoText: Quit", screen);
        Run("click No");
        Assert.Equal("quit", chosen);
        Assert.DoesNotContain("Question", Run("show"));
    }

    [Fact]
    public void WarningPopupsShowAndHideTheirMessageAndBuyRunsTheAction()
    {
        Run("load Games");
        WarningPupup.Instance.ShowPupUp("Not enough stars", "Store");
        Assert.Contains("WarningMessage: Not enough stars", Run("show"));
        Assert.DoesNotContain("WarningMessage", Run("click WarningPupup.HidePopup", "show"));

        bool bought = false;
        WarningPupupBuy.Instance.ShowPupUp("Buy the magnet?", "Store", () => bought = true);
        // Buy runs the passed action but leaves the popup up; only HidePopup closes it.
        Assert.Contains("BuyTitle: Store", Run("click Buy", "show"));
        Assert.True(bought);
        Assert.DoesNotContain("BuyTitle", Run("click WarningPupupBuy.HidePopup", "show"));
    }

    [Theory]
    [InlineData(0, 0, 0, 80)]
    [InlineData(79, 0, 79, 80)]
    [InlineData(80, 1, 0, 240)]
    [InlineData(319, 1, 239, 240)]
    [InlineData(500, 2, 180, 400)]
    public void LevelDataAtTheLevelEdges(int xp, int level, int current, int span)
    {
        PlayerPrefs.SetInt("PlayerXP", xp);
        LevelData data = LocalDataController.GetLevelData();
        Assert.Equal(level, data.Level);
        Assert.Equal(current, data.CurrentLevelExp);
        Assert.Equal(span, data.ExpInNextLevel);
        Assert.Equal(span - current, data.ExpToNextLevel);
    }

    [Fact]
    public void LocalDataAppliesTheExtraXPRateAndKeepsTheRemovedAdsFlag()
    {
        // With a rate of 2, adding 10 stores 30, three times the gain, and the same 30 is queued
        // for the bar.
        LocalDataController.SetDoubleXPRate(2);
        LocalDataController.AddXPToPlayer(10);
        Assert.Equal(30, PlayerPrefs.GetInt("PlayerXP"));
        Assert.Equal(30, LocalDataController.AmountOfExpToAdd);

        Assert.False(LocalDataController.HasRemovedAllAds());
        LocalDataController.RemoveAllAds();
        Assert.True(LocalDataController.HasRemovedAllAds());
    }
}
