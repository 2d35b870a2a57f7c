using UnityEngine;
using Xunit;

/// <summary>Jobs 9, 10 and 14: grenades, the grappling hook, humans.</summary>
public class CombatTests : GameTest
{
    string Target => Get<Refrences>("Refrences").targetCountText.text;

    [Fact]
    public void GrenadeHitsPropsAndHumanWithinSevenUnitsOnly()
    {
        Play(Variables.ModeType.CAREERMODE);
        Run("set Goat Transform.position 17.5,0,5\nset Human0 Transform.position 17.5,0,12\ntouch Goat GernadeBooster\nstep 0.1");
        Assert.True(Find("Hud/Buttons/Grenade").activeSelf);
        Run("call Hud EventHandler.OnGernadeThrow_BtnDown");
        Assert.True(Get<Animator>("Goat").GetBool("Throw"));
        Run("call Hud EventHandler.OnGernadeThrow_BtnUp\ncall Goat GernadeThrower.ThrowGernade\nstep 1.9");
        Assert.Equal("Pole", Find("SignalPole").tag);
        Run("step 0.4");
        Assert.Equal("Untagged", Find("SignalPole").tag);
        Assert.Equal("Untagged", Find("TrafficCone").tag);
        Assert.True(Get<HealthController>("Human0").isDead);
        Assert.Equal("FireHydrant", Find("Hydrant").tag);   // 8 units away
        Assert.Equal(100, Get<HealthController>("Human1").health);
        Assert.Equal("80/400", Target);
        Run("step 45");
        Assert.False(Find("Hud/Buttons/Grenade").activeSelf);
    }

    [Fact]
    public void HookPullsHumanWrecksCarAndFliesToBuilding()
    {
        Play(Variables.ModeType.CAREERMODE);
        Run("set Goat Transform.eulerAngles 0,315,0\nset \"Main Camera\" SmoothFollow.height 0.41\nstep 2\ncall Hud EventHandler.onHookBtnClick\nstep 1.3");
        Assert.True(Vector3.Distance(Find("Human0").transform.position, new Vector3(-1.06f, 0, 1.06f)) < 0.1f);
        Run("set Goat Transform.eulerAngles 0,0,0\nset Goat Transform.position -80,0,3\nstep 2\ncall Hud EventHandler.onHookBtnClick\nstep 0.3");
        Assert.Equal("Untagged", Find("Car(Clone)").tag);
        Assert.Equal("50/400", Target);
        Run("set Goat Transform.position 0,0,-31\nset Goat Transform.eulerAngles 0,180,0\nstep 2\ncall Hud EventHandler.onHookBtnClick");
        Assert.True(Variables.isGrappleOn);
        Assert.False(Find("Hud/Buttons/Hook").activeSelf);
        Run("step 0.02");
        Assert.Equal(-35, Find("Goat").transform.position.z, 2);
        Assert.False(Variables.isGrappleOn);
        Assert.True(Find("Hud/Buttons/Hook").activeSelf && Find("Hud/Buttons/Jump").activeSelf);
    }

    [Fact]
    public void HookGrapplesOnlyItsLayersAndNothingOutOfRange()
    {
        Play(Variables.ModeType.CAREERMODE);
        var hook = Get<GrapplingHook>("Goat");
        Assert.True(GrapplingHook.IsInLayerMask(9, hook.LayersToGraple) && GrapplingHook.IsInLayerMask(17, hook.LayersToGraple));
        Assert.False(GrapplingHook.IsInLayerMask(0, hook.LayersToGraple));
        Run("call Hud EventHandler.onHookBtnClick");
        Assert.Equal("Ground", hook.GrapplingObject.name);   // layer 0: hooked, no move
        Run("step 0.5\nset Goat Transform.position 0,20,-40\nstep 2\ncall Hud EventHandler.onHookBtnClick\nstep 0.5");
        Assert.Null(hook.GrapplingObject);
        Assert.Equal(new Vector3(0, 20, -40), Find("Goat").transform.position);
        Assert.False(Variables.isGrappleOn);
    }

    [Fact]
    public void RagdollWithinFiveUnitsIsHeldAndReleased()
    {
        Play(Variables.ModeType.CAREERMODE);
        Run("set Goat Transform.position -58,0,0\ncall Hud EventHandler.AttachObject");
        Assert.Equal(Get<Rigidbody>("Ragdoll"), Get<CharacterJoint>("Goat").connectedBody);
        Assert.True(Find("Hud/Buttons/Detach").activeSelf);
        Run("call Hud EventHandler.DeattachObjectButtonPress\nstep 0.02");
        Assert.Null(Get<CharacterJoint>("Goat"));
        Assert.False(Find("Hud/Buttons/Detach").activeSelf);
        Run("set Goat Transform.position 0,0,0\ncall Hud EventHandler.AttachObject");
        Assert.Null(Get<CharacterJoint>("Goat").connectedBody);
        Assert.False(Find("Hud/Buttons/Detach").activeSelf);
    }

    [Fact]
    public void HumanDiesOnceAndIsScoredWithQuestAndXp()
    {
        Play(Variables.ModeType.FREEMODE);
        var human = Get<HealthController>("Human0");
        human.DecreaseHealth(60);
        Assert.False(human.isDead);
        human.DecreaseHealth(60);
        Assert.True(human.isDead);
        Assert.Equal("Ragdoll", Find("Human0/Body").tag);
        Assert.Equal(1, QuestSystem.Instance.currentQuest);
        string xp = Get<EventHandler>("Hud").xpText.text;
        Assert.Matches("^[5-9][0-9] XP's$", xp);
        human.DecreaseHealth(60);
        Assert.Equal(xp, Get<EventHandler>("Hud").xpText.text);
    }
}
