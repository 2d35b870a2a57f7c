/*
 * Tests on-foot play. It covers joystick movement and the jump, attack, water, ladder, trampoline
 * and slide states; scoring props with the gun, by pole name and by prop name; and career
 * completion, the rating prompt, XP saving and the two tutorial chains. Scores are read through
 * Target as "count/target" text, and respawns are checked after stepping a little past thirty
 * seconds.
 */
using UnityEngine;
using Xunit;

/// <summary>Move, shoot props, career level complete, XP and score, tutorial.</summary>
public class PlayTests : GameTest
{
    /// <summary>
    /// A fire button press and release, appended to scripts so that each use fires one shot.
    /// </summary>
    const string Fire = "call Hud EventHandler.OnFireBtnDown\ncall Hud EventHandler.OnFireBtnUp";

    [Fact]
    public void JoystickMovesWaterRefusesJumpAndSlideHandsControlBack()
    {
        Play(Variables.ModeType.FREEMODE);
        var goat = Get<PlayerController>("Goat");
        Animator animator = goat.GetComponent<Animator>();
        // One second of full forward input moves the goat to a z between 8 and 11.
        Run("set Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 1\nset Hud/Joystick ETCJoystick.axisY.axisValue 0");
        Assert.InRange(goat.transform.position.z, 8, 11);
        Run("call Hud EventHandler.OnJumpButtonPress\ncall Goat PlayerController.PlayJumpEffect");
        // Triggers lists the animator triggers set so far. ResetTrigger clears Jump so the water
        // check starts empty.
        Assert.Contains("Jump", animator.Triggers);
        animator.ResetTrigger("Jump");
        // In water, jump and attack are refused: no trigger, Attack stays 0, and the Water float
        // is 1.
        Run("touch Goat water\nstep 0.1\ncall Hud EventHandler.OnJumpButtonPress\ncall Hud EventHandler.OnAttackButtonPress");
        Assert.Empty(animator.Triggers);
        Assert.Equal(0, animator.GetInteger("Attack"));
        Assert.Equal(1f, animator.GetFloat("Water"));
        Run("leave Goat water\ncall Hud EventHandler.OnJumpButtonPress");
        Assert.Contains("Jump", animator.Triggers);
        // Half a second of forward input on the ladder climbs to y 1.5.
        Run("set Goat Transform.position -50,0,0\ntouch Goat Ladder\nset Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 0.5");
        Assert.Equal(1.5f, goat.transform.position.y, 2);
        Run("touch Goat LadderTop\nstep 0.5\ntouch Goat Ladder\nleave Goat Ladder\nstep 0.5\nset Hud/Joystick ETCJoystick.axisY.axisValue 0");
        Assert.True(Vector3.Distance(new Vector3(-50, 1.5f, 10), goat.transform.position) < 0.1f);   // walked off the top, then off the ladder
        // One 0.02 tick on the trampoline sets TrampolineUp, and leaving it clears trampolineMode.
        Run("touch Goat Trampoline\nstep 0.02");
        Assert.True(animator.GetBool("TrampolineUp"));
        Run("leave Goat Trampoline");
        Assert.False(goat.trampolineMode);
        // The slide trigger takes control away at once. Four seconds later the goat is past z 9
        // with control back and the slide over.
        Run("set Goat Transform.position -30,0,0\ntouch Goat SlideTrigger");
        Assert.False(goat.isControl);
        Run("step 4");
        Assert.True(goat.transform.position.z > 9);
        Assert.True(goat.isControl && !goat.slide);
        Run("set Goat Transform.position -30,0,0\ntouch Goat SlideTrigger\nstep 4");   // a second slide starts at the first point
        Assert.True(goat.transform.position.z > 9 && goat.isControl);
    }

    [Fact]
    public void GunShotScoresPropAndRespawnsIt()
    {
        Play(Variables.ModeType.CAREERMODE);
        Assert.False(Active("Hud/GunTimer"));
        // Capturing the gun booster lets Fire shoot. The first shot from the start point scores
        // nothing.
        Run("call Hud EventHandler.On_GunBooster_Capture\nstep 0.1\n" + Fire);
        Assert.Equal("0/400", Target);
        // From (20,0,0) the shot hits the cone for 10, but not while in water or right after
        // leaving it.
        Run("set Goat Transform.position 20,0,0\ntouch Goat water\n" + Fire + "\nleave Goat water\nstep 0.5");
        Assert.Equal("0/400", Target);   // no firing on water, nor after it
        Run(Fire);
        Assert.Equal("10/400", Target);
        Assert.Equal("Untagged", Find("TrafficCone").tag);
        // A hit cone is untagged, and after 31 seconds a clone returns with the VLC tag.
        Run("step 31");
        Assert.Equal("VLC", Find("TrafficCone(Clone)").tag);
    }

    [Theory]
    [InlineData("SignalPole", 17)]
    [InlineData("LightPole", 16)]
    public void PoleNameChoosesQuestAndRespawn(string pole, int quest)
    {
        Play(Variables.ModeType.FREEMODE);
        // The pole's name picks the quest slot (17 for SignalPole, 16 for LightPole), and a clone
        // tagged Pole returns after 31.1 seconds.
        Get<PlayerShootingBehaviour>("Goat").HitEffects(Get<Collider>(pole), Vector3.zero, false);
        Assert.Equal(1, QuestSystem.Instance.progress[quest]);
        Run("step 31.1");
        Assert.Equal("Pole", Find(pole + "(Clone)").tag);
    }

    [Theory]
    [InlineData("Bench", "Bench")]
    [InlineData("Container", "Container")]
    [InlineData("RotaingJhoola", "Wooden_Fence")]
    public void RetaggedPropScoresOnceAndTextCapsAtTarget(string prop, string name)
    {
        // This sets a target of 10 before Play, so the text below reads against 10.
        Constants.targetsPerLevel[0, 3] = 10;
        Play(Variables.ModeType.CAREERMODE);
        // Scoring goes by object name. RotaingJhoola renamed to Wooden_Fence scores as a fence,
        // and the second hit on the same prop adds nothing.
        Find(prop).name = name;
        var shooter = Get<PlayerShootingBehaviour>("Goat");
        shooter.HitEffects(Get<Collider>(name), Vector3.zero, false);
        shooter.HitEffects(Get<Collider>(name), Vector3.zero, false);
        Assert.Equal(10, Variables.currentMissionCount);
        // Adding 5 over the target still shows 10/10, so the text is capped at the target.
        Get<Refrences>("Refrences").LevelCompleteCheckUp(5);
        Assert.Equal("10/10", Target);
    }

    [Fact]
    public void TargetReachedCompletesLevelThenNextLevelCountsFromZero()
    {
        Play(Variables.ModeType.CAREERMODE, 0);
        // Reaching level 0's target of 100 leads, after 2.5 seconds, to LEVELCOMPLETE, a locked
        // HUD and the completion sound. Level 1 then starts from 0/150.
        Run("call Refrences Refrences.LevelCompleteCheckUp 100\nstep 2.5");
        Assert.False(Find("Hud").GetComponent<CanvasGroup>().interactable);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
        Assert.Equal("LEVELCOMPLETIONSOUND", SoundManager.Instance.effectSource.clip.name);
        Play(Variables.ModeType.CAREERMODE, 1);
        Assert.Equal("0/150", Target);
    }

    [Fact]
    public void ThirdCompletionAsksForRatingInstead()
    {
        // With two completions counted, this third one opens the rating prompt instead of
        // LEVELCOMPLETE.
        Variables.rateCount = 2;
        Play(Variables.ModeType.CAREERMODE, 0);
        Run("call Refrences Refrences.LevelCompleteCheckUp 100\nstep 2.5");
        Assert.NotNull(Object.FindObjectOfType<RateUsConfirmationListener>());
        Assert.NotEqual(GameManager.GameState.LEVELCOMPLETE, GameManager.Instance.GetCurrentGameState());
    }

    [Theory]
    [InlineData(Variables.ModeType.FREEMODE, 330, 538)]
    [InlineData(Variables.ModeType.CAREERMODE, 120, 120)]
    public void XpRewardSavesScoreOutsideCareer(Variables.ModeType mode, int low, int high)
    {
        UserPrefs.totalScore = 120;
        Play(mode);
        // The second bar ends while the first reward still counts up.
        Run("call Hud EventHandler.XpBarReward 200\nstep 3.6\ncall Hud EventHandler.XpBarReward 10\nstep 9");
        // The saved score starts at 120. In free mode it ends between 330 (both rewards added) and
        // 538. In career it is left at 120. The HUD shows the saved value after a space.
        int saved = PlayerPrefs.GetInt("totalScore", 120);
        Assert.InRange(saved, low, high);
        Assert.Equal(" " + saved, Get<EventHandler>("Hud").scoreText.text);
    }

    [Fact]
    public void LevelZeroTutorialChainShowsHidesAndSavesEachPrompt()
    {
        Play(Variables.ModeType.CAREERMODE, 0);
        Assert.True(Active("Hud/Tutorial/JoystickTip"));
        // Each prompt hides once its action is done and opens the next: joystick, then jump, then
        // attack, then fire.
        Run("set Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 0.1\nset Hud/Joystick ETCJoystick.axisY.axisValue 0\nstep 1");
        Assert.False(Active("Hud/Tutorial/JoystickTip"));
        Assert.True(Active("Hud/Tutorial/JumpTip"));
        Run("call Hud EventHandler.OnJumpButtonPress\nstep 0.6");
        Assert.True(Active("Hud/Tutorial/AttackTip"));
        Run("call Hud EventHandler.OnAttackButtonPress\ntouch Goat GunBooster\ncall Hud EventHandler.OnFireBtnDown\nstep 1.1");
        Assert.False(Active("Hud/Tutorial/AttackTip") || Active("Hud/Tutorial/FireTip"));
        // The reload shows that all four tutorial flags were saved.
        UserPrefs.Load();
        Assert.True(UserPrefs.joysticktutorial && UserPrefs.jumptutorial && UserPrefs.attackTutorial && UserPrefs.fireTutorial);
    }

    [Fact]
    public void LevelOneTutorialGoesCameraAimGrapple()
    {
        Play(Variables.ModeType.CAREERMODE, 1);
        Assert.True(Active("Hud/Tutorial/CameraTip"));
        // The camera tip closes by itself after 5 seconds. DisableAim leads to the grapple tip 2.6
        // seconds later, and the hook button closes it.
        Run("step 5");
        Assert.False(Active("Hud/Tutorial/CameraTip"));
        Assert.True(Active("Hud/Tutorial/AimTip"));
        Run("call Hud TutorialManager.DisableAim\nstep 2.6");
        Assert.True(Active("Hud/Tutorial/GrappleTip"));
        Run("call Hud EventHandler.onHookBtnClick");
        Assert.False(Active("Hud/Tutorial/GrappleTip"));
        UserPrefs.Load();
        Assert.True(UserPrefs.AimTutorial && UserPrefs.GrappleTutorial);
    }
}
