using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 15, 16 and 17: the pause menu, the level fail screen and the locked-level popup.</summary>
public class PauseFailTests : GameTest, IDisposable
{
    const string Exit = "\"LevelExit(Clone)", Fail = "\"LevelFail(Clone)\"", Skip = "\"LockedLevelSkip(Clone)\"";

    public PauseFailTests() => AdNetwork.RewardedVideoReady = true;

    public void Dispose() => AdNetwork.RewardedVideoReady = true;

    static GameManager.GameState State => GameManager.Instance.GetCurrentGameState();

    void Pause() => Run("call Hud EventHandler.OnPauseClick\nstep 0.1");

    /// <summary>Career level 3 failed, the fail screen open.</summary>
    void FailLevel3()
    {
        Play(Variables.ModeType.CAREERMODE, 3);
        Run("call Manager GameOverManager.LevelFail\nstep 0.1");
    }

    [Fact]
    public void PauseFreezesAndMutesThenResumeRestores()
    {
        Play(Variables.ModeType.CAREERMODE);
        Pause();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Variables.isPaused);
        Assert.True(SoundManager.Instance.musicSource.mute);
        Assert.True(SoundManager.Instance.effectSource.mute);
        Assert.True(Find("SubMenuManager/Background").activeSelf);
        Run($"call {Exit}/btn_Resume\" LevelExitListener.BtnOnClick\nstep 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(SoundManager.Instance.musicSource.mute);
        Assert.Null(GameObject.FindWithTag("LevelExit"));
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
    }

    [Fact]
    public void SoundToggledTwiceComesBackAndMusicOffIsSaved()
    {
        Play(Variables.ModeType.CAREERMODE);
        Pause();
        Run($"call {Exit}\" LevelExitListener.SetSound");
        Assert.Equal("sound-off", Get<Image>("LevelExit(Clone)/btnSound").sprite.name);
        Run($"call {Exit}\" LevelExitListener.SetSound\ncall {Exit}\" LevelExitListener.SetMusic");
        Assert.Equal("sound-on", Get<Image>("LevelExit(Clone)/btnSound").sprite.name);
        Assert.Equal("music-off", Get<Image>("LevelExit(Clone)/btnMusic").sprite.name);
        UserPrefs.Load();
        Assert.True(UserPrefs.isSound);
        Assert.False(UserPrefs.isMusic);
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
        Assert.True(Find("MainMenu").activeSelf);
    }

    [Fact]
    public void RestartOutsideCareerCountsAndReloads()
    {
        Play(Variables.ModeType.KILLERMODE);
        Run("set Goat Transform.position 5,0,5");
        Pause();
        Run($"call {Exit}/btn_Restart\" LevelExitListener.BtnOnClick\nstep 0.1");
        Assert.Equal(1, UserPrefs.megaKillCount);
        Assert.Equal(Vector3.zero, Find("Goat").transform.position);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RetryInCareerSetsTheMissionAndReloadsAfterOneSecond()
    {
        Play(Variables.ModeType.CAREERMODE, 2);
        Variables.currentLevelType = Variables.LevelType.PropsDestruction;
        Run("set Goat Transform.position 5,0,5");
        Pause();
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
        Assert.Equal(GameManager.GameState.CRASHED, State);
        Assert.True(Variables.isLevelFail);
        Assert.False(Find("Hud/Joystick").activeSelf);
        Run($"call {Fail} LevelFailListener.onHomeBtnClick\nstep 0.1");
        Assert.True(Find("MainMenu").activeSelf);
    }

    [Fact]
    public void RetryLoadsTheLevelAgainAfterOneSecondAndUpgradeOpensPlayerSelection()
    {
        FailLevel3();
        Run($"call {Fail} LevelFailListener.onRetryBtnClick\nstep 0.9");
        Assert.True(Variables.isLevelFail);
        Run("step 0.2");
        Assert.False(Variables.isLevelFail);
        Run($"call Manager GameOverManager.LevelFail\nstep 0.1\ncall {Fail} LevelFailListener.onUpgradeBtnClick\nstep 0.1");
        Assert.True(Find("PlayerSelectionMenu").activeSelf);
    }

    /// <summary>Skip: the next level when unlocked, else the locked popup; past the episode's last level the
    /// next episode's popup while it is locked, else the menu.</summary>
    [Theory]
    [InlineData(3, 5, false, "0/470")]
    [InlineData(3, 4, false, "popup")]
    [InlineData(18, 18, false, "popup")]
    [InlineData(18, 18, true, "menu")]
    public void SkipDecidesBetweenNextLevelLockedPopupAndEpisodeEnd(int level, int unlocked, bool nextEpisode, string result)
    {
        FailLevel3();
        UserPrefs.currentLevel = level;
        UserPrefs.unlockLevelsArrays[0] = unlocked;
        UserPrefs.episodeUnlockArray[1] = nextEpisode;
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\nstep 0.1");
        string seen = GameObject.FindWithTag("LockedLevelSkip") ? "popup"
            : GameObject.FindWithTag("MainMenu") ? "menu" : Get<Refrences>("Refrences").targetCountText.text;
        Assert.Equal(result, seen);
    }

    [Fact]
    public void WatchedVideoUnlocksAndPlaysNextLevel()
    {
        FailLevel3();
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\ncall {Skip} LockedLevelSkip.OnBtnWatchVideo\nstep 0.1");
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(4, UserPrefs.currentLevel);
        Assert.Equal("0/470", Get<Refrences>("Refrences").targetCountText.text);
        UserPrefs.Load();
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
    }

    [Fact]
    public void NoVideoShowsAdFailPanelAndLeavesNoRewardPending()
    {
        FailLevel3();
        AdNetwork.RewardedVideoReady = false;
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\ncall {Skip} LockedLevelSkip.OnBtnWatchVideo");
        Assert.True(Find("LockedLevelSkip(Clone)/AdFailPanel").activeSelf);
        Assert.False(Find("LockedLevelSkip(Clone)/UnlockPanel").activeSelf);
        Assert.False(Variables.isLevelUnlockBtnFreeSource);
        Run($"call {Skip} LockedLevelSkip.OnAdFailBtnOk");
        Assert.True(Find("LockedLevelSkip(Clone)/UnlockPanel").activeSelf);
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
        Run($"call {Fail} LevelFailListener.onSkipBtnClick\ncall {Skip} LockedLevelSkip.OnBtnUnlockLevel\nstep 0.1");
        Assert.Equal(left, UserPrefs.totalCoins);
        Assert.Equal(level, UserPrefs.currentLevel);
        Assert.Equal(unlocked, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(coins < Constants.COINS_TO_SKIP_LEVEL, (bool)GameObject.FindWithTag("LevelOutOfCoins"));
    }
}
