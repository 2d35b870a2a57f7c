/*
 * Checks what a freshly loaded gameplay scene shows in each mode, before and just after control is
 * given. UserPrefs, Variables and SystemInfo are set ahead of the load.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A level starts in career, free and killer mode.</summary>
public class LevelStartTests : GameTest
{
    [Fact]
    public void CareerLevelShowsTargetLoadingFadesAndCameraFollows()
    {
        Variables.currentModeType = Variables.ModeType.CAREERMODE;
        UserPrefs.currentLevel = 3;
        // At 1.56 the loading background's alpha is already 0 while the LoadingImage object still
        // exists. After 0.14 more it is gone, which Find reports by throwing ArgumentException.
        Run("load " + Constants.SCENE_EPISODE1 + "\nstep 1.56");
        Assert.Equal(0f, Get<Image>("Hud/LoadingImage/Background").color.a);
        Assert.Equal("0/400", Target);
        Assert.True(Active("PointsBar"));
        // A full forward push for 1 second is expected to carry the goat past z 5, with the camera
        // trailing it by 7 to 10 units along z.
        Run("step 0.14\ncall Goat PlayerController.EnableControl\nstep 0.2\nset Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 1");
        Assert.Throws<System.ArgumentException>(() => Find("Hud/LoadingImage"));
        Vector3 goat = Find("Goat").transform.position, camera = Find("Main Camera").transform.position;
        Assert.True(goat.z > 5);
        Assert.InRange(goat.z - camera.z, 7, 10);
    }

    [Fact]
    public void FreeModeShowsPropertiesPanelOfUnlockedSkins()
    {
        // Skin 3 is unlocked beforehand, so its gift image is hidden and its button enabled. The
        // still-locked skin 1 shows its gift image with the button disabled.
        UserPrefs.playerTextures[3] = true;
        Play(Variables.ModeType.FREEMODE);
        var hud = Get<EventHandler>("Hud");
        Assert.False(hud.propertiesPanelGiftImages[3].enabled);
        Assert.True(hud.propertiesPanelButtons[3].interactable);
        Assert.True(hud.propertiesPanelGiftImages[1].enabled);
        Assert.False(hud.propertiesPanelButtons[1].interactable);
        Assert.False(Active("PointsBar"));
        Assert.False(hud.timeToCompleteLevelUI.activeSelf);
    }

    [Fact]
    public void KillerModeShowsCountdownFromSavedTime()
    {
        // The countdown text starts from the saved KillerModeTime and does not run before a move.
        UserPrefs.KillerModeTime = 30;
        Play(Variables.ModeType.KILLERMODE);
        var hud = Get<EventHandler>("Hud");
        Assert.True(hud.timeToCompleteLevelUI.activeSelf);
        Assert.Equal("30", hud.timeToCompleteLevelText.text);
    }

    [Fact]
    public void PlayerWearsSavedSkinAndMask()
    {
        Variables.selectedTextureIndex = 2;
        Variables.GoatMaskNumber = 2;
        Play(Variables.ModeType.CAREERMODE);
        Assert.Equal("Skin2", Get<SkinnedMeshRenderer>("Goat/Body").material.name);
        Assert.True(Active("Goat/GoatHead/Mask2"));
        Assert.False(Active("Goat/GoatHead/Mask0"));
    }

    [Fact]
    public void QualityLevelCountsMemoryThresholdsPassedOnlyOnce()
    {
        // With 2500 of memory the quality level is 2. A reload with 1000 leaves
        // currentQualityIndex at 2, so the memory thresholds are counted only on the first load.
        SystemInfo.systemMemorySize = 2500;
        Play(Variables.ModeType.CAREERMODE);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        SystemInfo.systemMemorySize = 1000;
        Run("load " + Constants.SCENE_EPISODE1 + "\nstep 0.1");
        Assert.Equal(2, DeviceSpecificationCheck.currentQualityIndex);
    }
}
