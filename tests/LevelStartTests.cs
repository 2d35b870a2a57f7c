using UnityEngine;
using Xunit;

/// <summary>Job 1: a level starts in career, free and killer mode.</summary>
public class LevelStartTests : GameTest
{
    [Fact]
    public void CareerLevelShowsTargetAndCameraFollows()
    {
        Play(Variables.ModeType.CAREERMODE, 3);
        Assert.Equal("0/400", Get<Refrences>("Refrences").targetCountText.text);
        Assert.Throws<System.ArgumentException>(() => Find("Hud/LoadingImage"));
        Run("set Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 1");
        Vector3 goat = Find("Goat").transform.position, camera = Find("Main Camera").transform.position;
        Assert.True(goat.z > 5);
        Assert.InRange(goat.z - camera.z, 7, 10);
    }
}
