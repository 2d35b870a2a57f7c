/*
 * Combat scenarios built on GameTest. Each test loads the gameplay scene with Play, places or
 * turns objects with set commands, calls HUD handlers the way a button press would, steps time,
 * then checks tags, health, positions and HUD state. A prop whose tag has turned to Untagged is
 * taken as hit, and Target reads the career score text.
 */
using UnityEngine;
using Xunit;

/// <summary>Grenades, the grappling hook, humans.</summary>
public class CombatTests : GameTest
{
    [Fact]
    public void GrenadeHitsPropsAndHumanWithinSevenUnitsOnly()
    {
        Play(Variables.ModeType.CAREERMODE);
        // Goat and Human0 sit exactly 7 units apart along z, the edge the test name puts inside
        // the blast. Touching the GernadeBooster is what brings up the grenade button and the held
        // grenade.
        Run("set Goat Transform.position 17.5,0,5\nset Human0 Transform.position 17.5,0,12\ntouch Goat GernadeBooster\nstep 0.1");
        Assert.True(Active("Hud/Buttons/Grenade") && Active("Goat/GernadeParent/Gernade"));
        Run("call Hud EventHandler.OnGernadeThrow_BtnDown");
        Assert.True(Get<Animator>("Goat").GetBool("Throw"));
        // The two pole checks bracket the blast. After this 1.9 step the pole is still tagged
        // Pole, and after 0.4 more it is Untagged, so the hit lands between 1.9 and 2.3 of
        // stepping after the throw.
        Run("call Hud EventHandler.OnGernadeThrow_BtnUp\ncall Goat GernadeThrower.ThrowGernade\nstep 1.9");
        Assert.Equal("Pole", Find("SignalPole").tag);
        Run("step 0.4");
        Assert.Equal("Untagged", Find("SignalPole").tag);
        Assert.Equal("Untagged", Find("TrafficCone").tag);
        Assert.True(Get<HealthController>("Human0").isDead);
        Assert.Equal("FireHydrant", Find("Hydrant").tag);   // 8 units away
        Assert.Equal(100, Get<HealthController>("Human1").health);
        // From the 0/400 a career level starts at, the hits from this one blast add exactly 80.
        Assert.Equal("80/400", Target);
        Assert.True(Active("Goat/GernadeParent/Gernade"));   // held again while the countdown runs
        // A step of 45 must hide the grenade button again, so the booster ends within that time.
        Run("step 45");
        Assert.False(Active("Hud/Buttons/Grenade"));
    }

    [Fact]
    public void HookPullsHumanWrecksCarAndFliesToBuilding()
    {
        Play(Variables.ModeType.CAREERMODE);
        // A yaw of 315 faces the goat toward the -x,+z diagonal. The pulled human is expected near
        // (-1.06, 0, 1.06), which is 1.5 units from the origin along that diagonal, since 1.06 ×
        // √2 ≈ 1.5.
        Run("set Goat Transform.eulerAngles 0,315,0\nset \"Main Camera\" SmoothFollow.height 0.41\nstep 2\ncall Hud EventHandler.onHookBtnClick\nstep 1.3");
        Assert.True(Vector3.Distance(Find("Human0").transform.position, new Vector3(-1.06f, 0, 1.06f)) < 0.1f);
        // Facing +z from (-80,0,3), the hook strikes Car(Clone). Its tag turning Untagged and the
        // target moving to 50/400 show the car counted.
        Run("set Goat Transform.eulerAngles 0,0,0\nset Goat Transform.position -80,0,3\nstep 2\ncall Hud EventHandler.onHookBtnClick\nstep 0.3");
        Assert.Equal("Untagged", Find("Car(Clone)").tag);
        Assert.Equal("50/400", Target);
        // Facing 180 from z -31 aims the hook along -z. Right after the click, isGrappleOn is set
        // and the hook button is hidden.
        Run("set Goat Transform.position 0,0,-31\nset Goat Transform.eulerAngles 0,180,0\nstep 2\ncall Hud EventHandler.onHookBtnClick");
        Assert.True(Variables.isGrappleOn);
        Assert.False(Active("Hud/Buttons/Hook"));
        // A single 0.02 step lands the goat at z -35 to two decimals, clears the flag and shows
        // the hook and jump buttons again.
        Run("step 0.02");
        Assert.Equal(-35, Find("Goat").transform.position.z, 2);
        Assert.False(Variables.isGrappleOn);
        Assert.True(Active("Hud/Buttons/Hook") && Active("Hud/Buttons/Jump"));
    }

    [Fact]
    public void HookGrapplesOnlyItsLayersAndNothingOutOfRange()
    {
        Play(Variables.ModeType.CAREERMODE);
        var hook = Get<GrapplingHook>("Goat");
        Run("call Hud EventHandler.onHookBtnClick");
        Assert.Equal("Ground", hook.GrapplingObject.name);   // layer 0: hooked, no move
        // Raised to (0,20,-40), nothing is in range: GrapplingObject stays null, and the position
        // must match exactly, so a miss moves nothing.
        Run("step 0.5\nset Goat Transform.position 0,20,-40\nstep 2\ncall Hud EventHandler.onHookBtnClick\nstep 0.5");
        Assert.Null(hook.GrapplingObject);
        Assert.Equal(new Vector3(0, 20, -40), Find("Goat").transform.position);
        Assert.False(Variables.isGrappleOn);
    }

    [Fact]
    public void RagdollWithinFiveUnitsIsHeldAndReleased()
    {
        Play(Variables.ModeType.CAREERMODE);
        // At (-58,0,0) the Ragdoll is within reach, so AttachObject joins it to the Goat through a
        // CharacterJoint and shows Detach.
        Run("set Goat Transform.position -58,0,0\ncall Hud EventHandler.AttachObject");
        Assert.Equal(Get<Rigidbody>("Ragdoll"), Get<CharacterJoint>("Goat").connectedBody);
        Assert.True(Active("Hud/Buttons/Detach"));
        // The step comes before the joint check. Afterwards Attach is shown and Detach hidden.
        Run("call Hud EventHandler.DeattachObjectButtonPress\nstep 0.02");
        Assert.Null(Get<CharacterJoint>("Goat"));
        Assert.True(Active("Hud/Buttons/Attach") && !Active("Hud/Buttons/Detach"));
        // Back at the origin nothing is in reach: no joint is added, boosterActive stays false and
        // no Detach button appears.
        Run("set Goat Transform.position 0,0,0\ncall Hud EventHandler.AttachObject");
        Assert.Null(Get<CharacterJoint>("Goat"));
        Assert.False(Get<EventHandler>("Hud").boosterActive || Active("Hud/Buttons/Detach"));
    }

    [Fact]
    public void ShotHumanDiesOnceAndIsScoredWithQuestAndXp()
    {
        Play(Variables.ModeType.FREEMODE);
        var human = Get<HealthController>("Human0");
        // Right after OnFireBtnDown the human is still alive. Only holding fire through a 0.26
        // step kills it, and that kill also tags its Body as Ragdoll.
        Run("set Goat Transform.position -10,0,0\ncall Hud EventHandler.On_GunBooster_Capture\nstep 0.1\ncall Hud EventHandler.OnFireBtnDown");
        Assert.False(human.isDead);
        Run("step 0.26\ncall Hud EventHandler.OnFireBtnUp");
        Assert.True(human.isDead);
        Assert.Equal("Ragdoll", Find("Human0/Body").tag);
        // Quest row 0 counts the kill once. By the regex, the XP text is a two-digit value from 50
        // to 99.
        Assert.Equal(1, QuestSystem.Instance.progress[0]);
        string xp = Get<EventHandler>("Hud").xpText.text;
        Assert.Matches("^[5-9][0-9] XP's$", xp);
        // Firing again after the quest popup is dismissed must leave both the XP text and the
        // quest count unchanged, so a dead human is scored only once.
        Run("call Hud EventHandler.QuestCompletedOK\ncall Hud EventHandler.OnFireBtnDown\nstep 0.3\ncall Hud EventHandler.OnFireBtnUp");
        Assert.Equal(xp, Get<EventHandler>("Hud").xpText.text);
        Assert.Equal(1, QuestSystem.Instance.progress[0]);
    }
}
