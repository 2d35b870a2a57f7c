using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Killer mode, free-mode gifts and quests, through the ad network stand-in.</summary>
public class FreeModeTests : GameTest
{
    /// <summary>
    /// This looks up the Hud again on every use, so it follows whichever scene load is current,
    /// including after a second Play.
    /// </summary>
    EventHandler Hud => Get<EventHandler>("Hud");

    // The stand-in's counters are not the game's statics GameTest resets.
    public FreeModeTests() => AdNetwork.InterstitialsShown = AdNetwork.AdRequests = 0;

    [Fact]
    public void KillerCountdownStartsWithFirstMoveAndCompletesOnce()
    {
        UserPrefs.KillerModeTime = 5;
        Play(Variables.ModeType.KILLERMODE);
        // One joystick push held through a 0.1 step and then released. The killer countdown is
        // expected to start only on such a move.
        const string move = "set Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 0.1\nset Hud/Joystick ETCJoystick.axisY.axisValue 0\n";
        // Three idle seconds leave the countdown at the saved 5.
        Run("step 3");
        Assert.Equal("5", Hud.timeToCompleteLevelText.text);
        // The script moves, then pauses, restarts through the LevelExit prompt, waits, and gives
        // control back before the checks below.
        Run(move + "step 1.1\ncall Hud EventHandler.OnPauseClick\nstep 0.1\ncall \"LevelExit(Clone)/btn_Restart\" LevelExitListener.BtnOnClick\nstep 3\ncall Goat PlayerController.EnableControl\nstep 0.2");
        Assert.Equal("5", Hud.timeToCompleteLevelText.text);   // a restarted round waits for the first move
        Assert.Equal(1, UserPrefs.megaKillCount);   // restarts outside career are counted
        // After a move, a step of 8 outlasts the 5-second countdown. The text ends as " 0" with a
        // leading space, and the state is LEVELCOMPLETE.
        Run(move + "step 8");
        Assert.Equal(" 0", Hud.timeToCompleteLevelText.text);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
        // Five more seconds still leave rateCount at 1, so the completion is counted once.
        Run("step 5");
        Assert.Equal(1, Variables.rateCount);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(0)]
    public void GiftOfferedAndAppliedAfterRewardedVideo(int gift)
    {
        Play(Variables.ModeType.FREEMODE);
        // The gift button is shown 8.5 seconds into free mode, and opening GiftMenu sets the time
        // scale to 0.
        Run("step 8.5");
        Assert.True(Hud.giftButton.activeSelf);
        Variables.currentGift = gift;
        Run("call Hud EventHandler.GiftMenu");
        Assert.Equal(0f, Time.timeScale);
        Run("call Hud EventHandler.WatchGiftAd");
        Assert.False(Hud.giftButton.activeSelf);
        // Gift 0 grants the jetpack booster, and the test stops there. Any other gift is expected
        // to restore the time scale; for gift 4 that means skin 2's button and Skin2 material.
        if (gift == 0)
        {
            Assert.True(Hud.boosterActive && Active("Goat/JetpackGoat"));
            return;
        }
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Hud.propertiesPanelButtons[2].interactable);
        Assert.Equal("Skin2", Find("Goat/Body").GetComponent<SkinnedMeshRenderer>().material.name);
        // The flag is cleared in memory and then preferences are reloaded, which proves the unlock
        // was written out.
        UserPrefs.playerTextures[2] = false;
        UserPrefs.Load();
        Assert.True(UserPrefs.playerTextures[2]);
    }

    [Fact]
    public void NoGiftWhileBoosterRunsOrWithoutReadyAd()
    {
        Play(Variables.ModeType.FREEMODE);
        // A running jetpack booster keeps the gift button hidden. The second Play reloads the
        // scene with no rewarded video ready.
        Run("call Hud EventHandler.JetPackButtonPress\nstep 8.5");
        Assert.False(Hud.giftButton.activeSelf);
        AdNetwork.RewardedVideoReady = false;
        Play(Variables.ModeType.FREEMODE);
        Run("step 8.5");
        Assert.False(Hud.giftButton.activeSelf);
        // With no video ready, WatchGiftAd for gift 5 grants nothing: playerTextures[3] stays
        // false and isGiftBtnSource is not set.
        Variables.currentGift = 5;
        Run("call Hud EventHandler.WatchGiftAd");
        Assert.False(UserPrefs.playerTextures[3] || Variables.isGiftBtnSource);
        // Once a video is ready again, 20 more seconds bring the button back, so the offer is
        // retried.
        AdNetwork.RewardedVideoReady = true;
        Run("step 20");
        Assert.True(Hud.giftButton.activeSelf);
    }

    [Fact]
    public void EachQuestCountsItsKeyPaysOnceAndResumesWithAdEveryOtherTime()
    {
        // Coins start at zero, so each quest reward shows up as an exact total.
        UserPrefs.totalCoins = 0;
        Play(Variables.ModeType.FREEMODE);
        // The first kill completes the human-hit quest for 100. It pauses time, takes control away
        // and writes totalCoins to preferences at once.
        Run("call Hud EventHandler.On_GunBooster_Capture\nset Goat Transform.position -10,0,0\ncall Hud EventHandler.OnFireBtnDown\nstep 0.3\ncall Hud EventHandler.OnFireBtnUp");
        Assert.Equal("Hit a Human +100", Get<Text>("Hud/QuestCompleted/QuestText").text);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Get<PlayerController>("Goat").isControl);
        Assert.Equal(100, PlayerPrefs.GetInt("totalCoins"));
        // After dismissing the popup and waiting 5.1, play resumes with one ad request and one
        // interstitial shown.
        Run("call Hud EventHandler.QuestCompletedOK\nstep 5.1");
        Assert.True(Time.timeScale == 1f && Get<PlayerController>("Goat").isControl);
        Assert.Equal(1, AdNetwork.InterstitialsShown);
        Assert.Equal(1, AdNetwork.AdRequests);
        // Touching the car pays 200, taking the total from 100 to 300, but shows no second
        // interstitial; this is the every-other-time of the test name.
        Run("touch Goat/GoatFace Car(Clone)\ncall Hud EventHandler.QuestCompletedOK");
        Assert.Equal(300, UserPrefs.totalCoins);
        Assert.Equal(1, AdNetwork.InterstitialsShown);
        Run("set Goat Transform.position 50,0,0\ncall Hud EventHandler.OnFireBtnDown\ncall Hud EventHandler.OnFireBtnUp");
        Assert.Equal("Container Destruction +75", Get<Text>("Hud/QuestCompleted/QuestText").text);   // row 6, ahead of rows 2 to 5
        // A second Container check pays nothing more: 375 is 300 plus the single 75.
        QuestSystem.Instance.CheckQuest("Container");
        Assert.Equal(375, UserPrefs.totalCoins);
    }
}
