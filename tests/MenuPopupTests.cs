/*
 * Menu-scene popups. Tests click buttons by calling listener methods on instantiated prefabs,
 * found under their (Clone) names, and step time so slide-outs and delayed closes finish. They
 * then check preferences reloaded from disk, Variables flags, GameManager state and
 * Application.LastOpenedURL.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Mode unlock by video, level objective, settings, rate us, toast.</summary>
public class MenuPopupTests : GameTest
{
    /// <summary>
    /// A path counts as gone when Find throws, which is how a destroyed popup shows up here.
    /// </summary>
    static bool Gone(string path) => Record.Exception(() => Find(path)) != null;

    /// <summary>The third career completion without a rating, which opens the rate-us prompt.</summary>
    void ThirdCompletion()
    {
        // With rateCount at 2, one more completion is the third. isRatesUS set to false keeps the
        // prompt allowed.
        Variables.rateCount = 2;
        UserPrefs.isRatesUS = false;
        Play(Variables.ModeType.CAREERMODE);
        // A score of 400 fills level 3's 0/400 target. The 2.5 step gives RateUsConfirmation time
        // to appear.
        Run("call Refrences Refrences.LevelCompleteCheckUp 400\nstep 2.5");
    }

    const string Press = "call MainMenu ModeSelectionListner.onBtnClick @MainMenu/btn_";

    [Theory]
    [InlineData(true, "Free")]
    [InlineData(false, "Killer")]
    public void VideoUnlocksTheOfferedMode(bool free, string mode)
    {
        // Pressing a locked mode opens VideoAd. Its two text images show which mode is on offer:
        // the free one for Free, the killer one for Killer.
        Run("load MenuScene\nstep 0.1\n" + Press + mode + "\nstep 0.1");
        Assert.Equal(free, Get<Image>("VideoAd(Clone)/FreeModeText").enabled);
        Assert.Equal(!free, Get<Image>("VideoAd(Clone)/KillerModeText").enabled);
        // Watching the video saves the offered mode as unlocked and closes the popup. The same
        // press then enters the mode; the mode name uppercased plus MODE gives the enum name, for
        // example Free becomes FREEMODE.
        Run("call VideoAd(Clone) VideoAdConfirmation.onVideoBtnClick\nstep 0.1");
        UserPrefs.Load();
        Assert.Equal(free, Variables.freeModeEnabled);
        Assert.Equal(!free, Variables.killerModeEnabled);
        Assert.True(Gone("VideoAd(Clone)"));
        Run(Press + mode);
        Assert.Equal(mode.ToUpper() + "MODE", Variables.currentModeType.ToString());
        Assert.True(Active("PlayerSelectionMenu"));
    }

    [Fact]
    public void NoVideoReadyUnlocksNothingAndCancelAndStoreClose()
    {
        AdNetwork.RewardedVideoReady = false;
        // This ends in "call VideoAd(Clone)", so each use appends either a method or a child path
        // and then a method.
        string killer = Press + "Killer\nstep 0.1\ncall VideoAd(Clone)";
        // With no rewarded video ready, the video button unlocks nothing and sets no source flag.
        // Cancel and Store both close the popup, and Store also switches the state to STORE.
        Run("load MenuScene\nstep 0.1\n" + killer + " VideoAdConfirmation.onVideoBtnClick\nstep 0.1");
        Assert.False(Variables.killerModeEnabled || Variables.isKillerModeBtnSource);
        Run(killer + "/btn_Cancel VideoAdConfirmation.BtnOnClick\nstep 0.1");
        Assert.True(Gone("VideoAd(Clone)"));
        Run(killer + " VideoAdConfirmation.onStoreBtnClick\nstep 0.1");
        Assert.True(Gone("VideoAd(Clone)"));
        Assert.Equal(GameManager.GameState.STORE, GameManager.Instance.GetCurrentGameState());
    }

    [Theory]
    [InlineData(0, "Tutorial Level")]
    [InlineData(4, "Kill Fast To Earn 3 Stars")]
    public void ObjectiveBeginGoesOnInCareerMode(int level, string text)
    {
        // Free mode is set first so Begin can be seen switching to career. unlockLevelsArrays[0]
        // is raised to 5 before the menu loads, for the level 4 case.
        Variables.currentModeType = Variables.ModeType.FREEMODE;
        UserPrefs.unlockLevelsArrays[0] = 5;
        Run("load MenuScene\nstep 0.1\ncall MenuManager MenuManager.SwitchNextMenu\ncall MenuManager MenuManager.SwitchPreviousMenu");
        Run("call LevelSelectionMenu LevelSelectionMenuListener.onLevelBtnClick " + level);
        Assert.Equal(text, Get<Text>("LevelObjective(Clone)/MissionText2").text);
        // While the objective popup is open the menu manager is not available and the level
        // selection glow is on. Begin turns the glow off, and 1.1 later the popup is gone.
        Assert.True(!MenuManager.Avaliable && Get<Image>("LevelSelectionMenu/Glow").enabled);
        Run("call LevelObjective(Clone) LevelObjectiveListener.onBeginBtnClick");
        Assert.Equal(Variables.ModeType.CAREERMODE, Variables.currentModeType);
        Assert.False(Get<Image>("LevelSelectionMenu/Glow").enabled);
        Assert.True(Active("PlayerSelectionMenu"));
        Run("step 1.1");
        Assert.True(MenuManager.Avaliable && Gone("LevelObjective(Clone)"));
    }

    [Fact]
    public void ObjectiveCancelSlidesOutAndCloses()
    {
        // In a fresh profile, level 1 opens no objective popup, unlike level 0 below.
        Run("load MenuScene\nstep 0.1\n" + Press + "Career\ncall LevelSelectionMenu LevelSelectionMenuListener.onLevelBtnClick 1");
        Assert.True(Gone("LevelObjective(Clone)"));
        // Cancel sets SlideOut on the popup's Animator. Half a second later the popup is destroyed
        // and the menu is available again.
        Run("call LevelSelectionMenu LevelSelectionMenuListener.onLevelBtnClick 0\ncall LevelObjective(Clone) LevelObjectiveListener.onCancelBtnClick");
        Assert.True(Get<Animator>("LevelObjective(Clone)").GetBool("SlideOut"));
        Run("step 0.5");
        Assert.True(MenuManager.Avaliable && Gone("LevelObjective(Clone)"));
    }

    [Fact]
    public void SettingsToggleSaveAndCloseShowsTheOverlayAgain()
    {
        // Opening settings hides the CPOverall overlay, which Cancel shows again.
        Run("load MenuScene\nstep 0.1\n" + Press + "Settings\nstep 0.1");
        Assert.False(Active("TapdaqUIManager/CPOverall"));
        // Each toggle swaps its sprite, mutes its source and saves false, which the test checks by
        // reloading preferences.
        Run("call LevelSettings(Clone)/SoundToggle LevelSettingsListener.BtnOnClick\ncall LevelSettings(Clone)/MusicToggle LevelSettingsListener.BtnOnClick");
        Assert.Equal("sound-off", Get<Image>("LevelSettings(Clone)/SoundToggle").sprite.name);
        Assert.Equal("music-off", Get<Image>("LevelSettings(Clone)/MusicToggle").sprite.name);
        Assert.True(SoundManager.Instance.effectSource.mute && SoundManager.Instance.musicSource.mute);
        UserPrefs.Load();
        Assert.False(UserPrefs.isSound || UserPrefs.isMusic);
        // PrivacyPolicy opens a URL containing "privacy", and RevokeGDPR opens the revoke panel.
        Run("call LevelSettings(Clone)/Privacy LevelSettingsListener.PrivacyPolicy\ncall LevelSettings(Clone)/Privacy LevelSettingsListener.RevokeGDPR");
        Assert.Contains("privacy", Application.LastOpenedURL);
        Assert.True(Active("DGPRRevokePanel(Clone)"));
        Run("call LevelSettings(Clone)/btn_Cancel LevelSettingsListener.BtnOnClick\nstep 0.1");
        Assert.True(Active("TapdaqUIManager/CPOverall"));
        Assert.True(Gone("LevelSettings(Clone)"));
        // Reopened settings read the saved state back, so sound still shows off.
        Run(Press + "Settings\nstep 0.1");
        Assert.Equal("sound-off", Get<Image>("LevelSettings(Clone)/SoundToggle").sprite.name);
    }

    [Theory]
    [InlineData(2, false)]
    [InlineData(4, true)]
    public void StarsFromThreeOpenTheStore(int stars, bool link)
    {
        ThirdCompletion();
        // 2 stars open no store link and 4 do. Either way the rating counts as answered and the
        // popup is gone after 1.1. The null check keeps the case with no URL from throwing.
        Run("call RateUsConfirmation(Clone) RateUsConfirmationListener.onBtnYes\nstep 0.1\ncall LevelRateUs(Clone) LevelRateUsListener.onStarBtnClick " + stars + "\nstep 1.1");
        Assert.Equal(link, Application.LastOpenedURL != null && Application.LastOpenedURL.StartsWith("market://"));
        Assert.True(UserPrefs.isRatesUS && Gone("LevelRateUs(Clone)"));
    }

    [Fact]
    public void StarButtonFillsByTheDigitOfItsName()
    {
        // isAmazonBuild changes which store scheme the opened link uses.
        UserPrefs.isAmazonBuild = true;
        ThirdCompletion();
        // Clicking Star3 fills image 3 and hides its empty twin while star 4 stays unfilled. After
        // 0.6 the store link is opened and the state is LEVELCOMPLETE.
        Run("call RateUsConfirmation(Clone) RateUsConfirmationListener.onBtnYes\nstep 0.1\ncall LevelRateUs(Clone)/Star3 RateUsContoller.BtnOnClick");
        Assert.True(Active("LevelRateUs(Clone)/FilledStars/Image3") && !Active("LevelRateUs(Clone)/EmptyStars/Image3"));
        Assert.False(Active("LevelRateUs(Clone)/FilledStars/Image4"));
        Run("step 0.6");
        Assert.StartsWith("amzn://", Application.LastOpenedURL);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
        UserPrefs.Load();
        Assert.True(UserPrefs.isRatesUS);
    }

    [Fact]
    public void NoAndNeverMarkTheRatingAnswered()
    {
        // The test runs two completions. "No" on its own saves isRatesUS. The second
        // ThirdCompletion resets isRatesUS to false before Never is tried.
        ThirdCompletion();
        Run("call RateUsConfirmation(Clone) RateUsConfirmationListener.onBtnNo");
        UserPrefs.Load();
        Assert.True(UserPrefs.isRatesUS);
        ThirdCompletion();
        // Never sets neverRateUs, saves isRatesUS, closes the popup and opens no URL.
        Run("call RateUsConfirmation(Clone) RateUsConfirmationListener.onBtnYes\nstep 0.1\ncall LevelRateUs(Clone)/btn_Never LevelRateUsListener.BtnOnClick\nstep 0.1");
        Assert.True(Variables.neverRateUs && UserPrefs.isRatesUS && Gone("LevelRateUs(Clone)"));
        Assert.Null(Application.LastOpenedURL);
    }

    [Fact]
    public void ToastShowsAndHidesAfterTheLatestDelay()
    {
        // The first Show asks for 2 and the second, sent after 1, gives no delay. The panel is
        // still fully shown at 2.2, which is past the first delay, and hidden by 2.6, so the hide
        // follows the second call.
        Run("load MenuScene\nstep 0.1\ncall Toast Toast.Show \"Coins added\" 2\nstep 1\ncall Toast Toast.Show Again");
        Assert.Equal("Again", Get<Text>("Toast/Panel/Message").text);
        Run("step 1.2");
        Assert.Equal(1f, Get<CanvasGroup>("Toast/Panel").alpha);
        Run("step 0.4");
        Assert.Equal(0f, Get<CanvasGroup>("Toast/Panel").alpha);
    }
}
