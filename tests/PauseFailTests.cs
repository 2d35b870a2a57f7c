/*
 * Tests the in-game pause menu, the level fail screen and the locked-level skip popup in career
 * mode. Each test starts a level, opens a screen through Run calls on its listener, then checks
 * time scale, sound mutes, saved UserPrefs, game state and which tagged popup or menu exists.
 * UserPrefs.Load is called after an action to prove the value was written to storage, not only
 * held in memory.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The pause menu, the level fail screen and the locked-level popup.</summary>
public class PauseFailTests : GameTest
{
    /// <summary>
    /// Names are quoted inside Run scripts. Exit leaves its quote open so that a child path such as
    /// /btn_Resume can be added before the closing quote in each call.
    /// </summary>
    const string Exit = "\"LevelExit(Clone)", Fail = "\"LevelFail(Clone)\"", Skip = "\"LockedLevelSkip(Clone)\"";

    static GameManager.GameState State => GameManager.Instance.GetCurrentGameState();

    /// <summary>
    /// Pausing opens the LevelExit clone that the Exit calls target.
    /// </summary>
    void Pause() => Run("call Hud EventHandler.OnPauseClick\nstep 0.1");

    /// <summary>Career level 3 failed, the fail screen open.</summary>
    void FailLevel3()
    {
        // Level 3 is failed through GameOverManager.LevelFail, which opens the LevelFail clone
        // that Fail and Skip calls target.
        Play(Variables.ModeType.CAREERMODE, 3);
        Run("call Manager GameOverManager.LevelFail\nstep 0.1");
    }

    [Fact]
    public void PauseFreezesAndMutesThenResumeRestores()
    {
        Play(Variables.ModeType.CAREERMODE);
        // Pausing stops time, mutes both audio sources and shows the submenu background.
        Pause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Variables.isPaused);
        Assert.True(SoundManager.Instance.musicSource.mute);
        Assert.True(SoundManager.Instance.effectSource.mute);
        Assert.True(Active("SubMenuManager/Background"));
        // Resume undoes each pause effect, destroys the LevelExit popup and returns the game to
        // GAMEPLAY.
        Run($"call {Exit}/btn_Resume\" LevelExitListener.BtnOnClick\nstep 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Variables.isFireButtonEnabled);
        Assert.False(SoundManager.Instance.musicSource.mute);
        Assert.Null(GameObject.FindWithTag("LevelExit"));
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Pause();
        // Closing the popup restores firing and time just as Resume does.
        Run($"call {Exit}\" LevelExitListener.BtnOnClose");
        Assert.True(Variables.isFireButtonEnabled && Time.timeScale == 1f);
    }

    [Fact]
    public void SoundToggledTwiceComesBackAndMusicOffIsSaved()
    {
        Play(Variables.ModeType.CAREERMODE);
        Pause();
        // One SetSound swaps the sound icon off, and a second swaps it back on. A single SetMusic
        // leaves music off, and reloading the prefs shows both values were saved.
        Run($"call {Exit}\" LevelExitListener.SetSound");
        Assert.Equal("sound-off", Get<Image>("LevelExit(Clone)/btnSound").sprite.name);
        Run($"call {Exit}\" LevelExitListener.SetSound\ncall {Exit}\" LevelExitListener.SetMusic");
        Assert.Equal("sound-on", Get<Image>("LevelExit(Clone)/btnSound").sprite.name);
        Assert.Equal("music-off", Get<Image>("LevelExit(Clone)/btnMusic").sprite.name);
        UserPrefs.Load();
        Assert.True(UserPrefs.isSound);
        Assert.False(UserPrefs.isMusic);
        // On resume, effects unmute but music stays muted, because the music setting is off.
        Run($"call {Exit}\" LevelExitListener.OnResumeButtonClick");
        Assert.False(SoundManager.Instance.effectSource.mute);
        Assert.True(SoundManager.Instance.musicSource.mute);
    }

    [Fact]
    public void HomeUnfreezesAndOpensMainMenu()
    {
        Play(Variables.ModeType.CAREERMODE);
        Pause();
        Run($"call {Exit}/btn_Home\" LevelExitListener.BtnOnClick\nstep 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Variables.isPaused);
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void RetryInCareerSetsTheMissionAndReloadsAfterOneSecond()
    {
        Play(Variables.ModeType.CAREERMODE, 2);
        Variables.currentLevelType = Variables.LevelType.PropsDestruction;
        Run("set Goat Transform.position 5,0,5");
        Pause();
        // The mission type switches to Jetpack for level 2 right away. The goat is still at
        // (5,0,5) after 0.9 seconds and back at the origin after 1.1, so the reload waits about
        // one second.
        Run($"call {Exit}\" LevelExitListener.onRetryBtnClick\nstep 0.9");
        Assert.Equal(Variables.LevelType.Jetpack, Variables.currentLevelType);
        Assert.NotEqual(Vector3.zero, Find("Goat").transform.position);
        Run("step 0.2");
        Assert.Equal(Vector3.zero, Find("Goat").transform.position);
    }

    [Fact]
    public void LevelFailOpensFailScreenAndHomeGoesToMenu()
    {
        FailLevel3();
        // A fail sets state CRASHED and the fail flag, and hides the joystick.
        Assert.Equal(GameManager.GameState.CRASHED, State);
        Assert.True(Variables.isLevelFail);
        Assert.False(Active("Hud/Joystick"));
        Run($"call {Fail} LevelFailListener.onCloseBtnClick\nstep 0.1");
        Assert.Null(GameObject.FindWithTag("LevelFail"));
        // Close destroyed the fail screen, so LevelFail is called again before Home can be
        // pressed.
        Run($"call Manager GameOverManager.LevelFail\nstep 0.1\ncall {Fail} LevelFailListener.onHomeBtnClick\nstep 0.1");
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void RetryLoadsTheLevelAgainAfterOneSecondAndUpgradeOpensPlayerSelection()
    {
        FailLevel3();
        // isLevelFail stays set until the reload about one second later clears it.
        Run($"call {Fail} LevelFailListener.onRetryBtnClick\nstep 0.9");
        Assert.True(Variables.isLevelFail);
        Run("step 0.2");
        Assert.False(Variables.isLevelFail);
        Run($"call Manager GameOverManager.LevelFail\nstep 0.1\ncall {Fail} LevelFailListener.onUpgradeBtnClick\nstep 0.1");
        Assert.True(Active("PlayerSelectionMenu"));
    }

    /// <summary>Skip: the next level when unlocked; past the last level (17) the menu. The locked popup: below.</summary>
    [Theory]
    [InlineData(3, 5, "0/470")]
    [InlineData(17, 18, "menu")]
    public void SkipDecidesBetweenNextLevelLockedPopupAndMenu(int level, int unlocked, string result)
    {
        FailLevel3();
        UserPrefs.currentLevel = level;
        UserPrefs.unlockLevelsArrays[0] = unlocked;
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\nstep 0.1");
        // Whichever screen exists decides the result: the locked popup, the main menu, or else the
        // new level's target text. With level 3 and 5 unlocked, level 4 loads and shows 0/470.
        // From 17 there is no next level, so the menu opens.
        string seen = GameObject.FindWithTag("LockedLevelSkip") ? "popup"
            : GameObject.FindWithTag("MainMenu") ? "menu" : Target;
        Assert.Equal(result, seen);
    }

    [Fact]
    public void WatchedVideoUnlocksAndPlaysNextLevel()
    {
        FailLevel3();
        // With the default unlock count, Skip opens the locked popup. Watching the video then sets
        // the count to 5 (level 4 plus one), moves to level 4 and saves the count.
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\ncall {Skip} LockedLevelSkip.OnBtnWatchVideo\nstep 0.1");
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(4, UserPrefs.currentLevel);
        Assert.Equal("0/470", Target);
        UserPrefs.Load();
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
    }

    [Fact]
    public void NoVideoShowsAdFailPanelAndLeavesNoRewardPending()
    {
        FailLevel3();
        // With no rewarded video ready, the ad fail panel replaces the unlock panel and no
        // free-unlock reward is left pending.
        AdNetwork.RewardedVideoReady = false;
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\ncall {Skip} LockedLevelSkip.OnBtnWatchVideo");
        Assert.True(Active("LockedLevelSkip(Clone)/AdFailPanel"));
        Assert.False(Active("LockedLevelSkip(Clone)/UnlockPanel"));
        Assert.False(Variables.isLevelUnlockBtnFreeSource);
        Run($"call {Skip} LockedLevelSkip.OnAdFailBtnOk");
        Assert.True(Active("LockedLevelSkip(Clone)/UnlockPanel"));
        // Cancel closes the popup and the unlock count stays at 1.
        Run($"call {Skip} LockedLevelSkip.OnBtnCancel\nstep 0.1");
        Assert.Null(GameObject.FindWithTag("LockedLevelSkip"));
        Assert.Equal(1, UserPrefs.unlockLevelsArrays[0]);
    }

    [Theory]
    [InlineData(800, 300, 4, 5)]
    [InlineData(499, 499, 3, 1)]
    public void CoinsUnlockNextLevelOrOpenOutOfCoins(int coins, int left, int level, int unlocked)
    {
        FailLevel3();
        UserPrefs.totalCoins = coins;
        // In the first case 800 coins drop to 300, a cost of 500, and level 4 unlocks. With 499
        // coins nothing is spent or unlocked, and the out-of-coins popup opens only when coins are
        // below COINS_TO_SKIP_LEVEL.
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\ncall {Skip} LockedLevelSkip.OnBtnUnlockLevel\nstep 0.1");
        Assert.Equal(left, UserPrefs.totalCoins);
        Assert.Equal(level, UserPrefs.currentLevel);
        Assert.Equal(unlocked, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(coins < Constants.COINS_TO_SKIP_LEVEL, (bool)GameObject.FindWithTag("LevelOutOfCoins"));
    }
}
