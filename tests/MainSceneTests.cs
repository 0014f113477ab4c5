/*
 * Checks the start scene: the first-run name popup and the two sound buttons. The popup appears
 * only when no name is saved, sometime between 2.5 and 3.5 seconds after loading. It refuses names
 * under four characters with a warning, and it has no Close button, so the player cannot skip it.
 * The sound buttons store 1 or 0 under Volume, apply that value to AudioListener.volume and move
 * the highlight, which starts on Off when nothing is stored.
 */
using UnityEngine;
using Xunit;

public class MainSceneTests : HostTest
{
    [Fact]
    public void NamePopupOpensOnFirstRunWarnsOfShortNameAndSavesLongerOne()
    {
        Run("load MainScene");
        Assert.DoesNotContain("[OnCreateClicked]", Run("wait 2.5", "show"));

        string screen = Run("wait 1", "type UsernameInput Bob", "click OnCreateClicked", "show");
        Assert.Contains("WarningText: Name must contain at least 4 characters.", screen);
        Assert.Contains("[OnCreateClicked]", screen);
        Assert.DoesNotContain("[Close]", screen);
        Assert.False(PlayerPrefs.HasKey("Username"));

        screen = Run("type UsernameInput Bobby", "click OnCreateClicked", "show");
        Assert.DoesNotContain("[OnCreateClicked]", screen);
        Assert.Equal("Bobby", PlayerPrefs.GetString("Username"));
    }

    [Fact]
    public void NamePopupStaysClosedWhenANameIsSaved()
    {
        PlayerPrefs.SetString("Username", "Alice");
        Assert.DoesNotContain("[OnCreateClicked]", Run("load MainScene", "wait 4", "show"));
    }

    [Fact]
    public void SoundButtonsSaveTheChoiceSetTheVolumeAndMoveTheHighlight()
    {
        Run("load MainScene");
        MainSoundController sound = Script<MainSoundController>();
        Assert.True(sound.offHighlight.gameObject.activeSelf);

        Run("click SoundOn");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(1f, AudioListener.volume);
        Assert.True(sound.onHighlight.gameObject.activeSelf);
        Assert.False(sound.offHighlight.gameObject.activeSelf);

        Run("click SoundOff");
        Assert.Equal(0f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(sound.onHighlight.gameObject.activeSelf);
        Assert.True(sound.offHighlight.gameObject.activeSelf);
    }
}
