using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

/// <summary>Jobs 11, 12 and 13: driving, boosters, cars and trains.</summary>
public class VehicleTests : GameTest
{
    string Target => Get<Refrences>("Refrences").targetCountText.text;

    bool Shown(string path) => Find(path).activeSelf;

    [Fact]
    public void JeepTakesOverControlsCameraAndHudUntilExit()
    {
        Play(Variables.ModeType.FREEMODE);
        Run("set Tractor UserCarController.isCarInUse true\nset Goat Transform.position 40,0,-25\ntouch Goat/GoatFace Tractor/DriveTrigger");
        Assert.False(Shown("Hud/Buttons/Drive"));
        Run("set Goat Transform.position 30,0,-25\ntouch Goat/GoatFace Jeep/DriveTrigger");
        Assert.True(Shown("Hud/Buttons/Drive"));
        Run("call Hud EventHandler.CarDriveEnterCarButtonPress\nstep 1.1");
        var camera = Find("Main Camera");
        Assert.True(Get<CarController>("Jeep").enabled && Get<UserCarController>("Jeep").isCarInUse);
        Assert.Equal(Find("Jeep").transform, camera.GetComponent<VehicleCameraController>().target);
        Assert.False(camera.GetComponent<SmoothFollow>().enabled);
        Assert.True(Shown("Hud/Buttons/ExitCar") && !Shown("Hud/Buttons/Jump") && Shown("Hud/CarPopup"));
        Run("set Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 1");
        Assert.Equal(-5, Find("Jeep").transform.position.z, 1);
        Assert.False(Shown("Hud/CarPopup"));
        Run("set Hud/Joystick ETCJoystick.axisY.axisValue 0\ncall Hud EventHandler.CarDriveExitCarButtonPress\nstep 1");
        Assert.Null(Find("Goat").transform.parent);
        Assert.False(Get<UserCarController>("Jeep").enabled || Get<UserCarController>("Jeep").isCarInUse);
        Assert.True(camera.GetComponent<SmoothFollow>().enabled && Shown("Hud/Buttons/Jump"));
        Assert.True(Get<PlayerController>("Goat").isControl);
    }

    [Theory]
    [InlineData("Jeep", 30, 1.249f)]
    [InlineData("Tractor", 40, 1.76f)]
    public void CarNameDecidesSeat(string car, float x, float seatHeight)
    {
        Play(Variables.ModeType.FREEMODE);
        Run($"set Goat Transform.position {x},0,-25\ntouch Goat/GoatFace {car}/DriveTrigger\ncall Hud EventHandler.CarDriveEnterCarButtonPress\nstep 1.1");
        Assert.Equal(car, Find("Goat").transform.parent.name);
        Assert.Equal(seatHeight, Find("Goat").transform.localPosition.y, 3);
        Assert.Equal(car == "Jeep", Get<EventHandler>("Hud").DrivingJeep);
    }

    [Fact]
    public void JetpackLastsTwentySecondsAndRefusesSecondBooster()
    {
        Play(Variables.ModeType.CAREERMODE);
        Run("set Goat Transform.position -50,0,0\ntouch Goat JetpackBooster");
        Assert.True(Shown("Hud/Buttons/JetpackPickup"));
        Run("call Hud EventHandler.JetPackButtonPress\ncall Hud EventHandler.MissileButtonPress");
        Assert.True(Shown("Goat/JetpackGoat"));
        Assert.False(Get<PlayerController>("Goat").missile);
        Run("step 19.9");
        Assert.True(Shown("Goat/JetpackGoat"));
        Run("step 0.2\ncall Hud EventHandler.MissileButtonPress");
        Assert.False(Shown("Goat/JetpackGoat"));
        Assert.True(Get<PlayerController>("Goat").missile);
        Assert.Equal("250/400", Target);
        Run("touch Goat GunBooster\ntouch Goat GunBooster");
        Assert.Equal(100, Get<ShootingController>("Goat").Gun_Timer);
    }

    [Fact]
    public void SuicideJacketCountsDownExplodesAndScores()
    {
        Play(Variables.ModeType.CAREERMODE);
        Run("set Goat Transform.position 17.5,0,5\ncall Hud EventHandler.SucideJacketButtonPress\nstep 8.5");
        Assert.Equal("2", Get<EventHandler>("Hud").sucideCountDown.text);
        Run("step 3");
        Assert.False(Shown("Hud/SuicideJacket"));
        Assert.Equal("Untagged", Find("TrafficCone").tag);
        Assert.Equal("130/400", Target);
    }

    [Fact]
    public void DrinkStartsDrunkModeForThirtySeconds()
    {
        Play(Variables.ModeType.FREEMODE);
        Run("set Goat Transform.position -55,0,0\ntouch Goat WaterBottle");
        Assert.True(Shown("Refrences/Drink"));
        Run("call Hud EventHandler.OnClickDrinkButton\ncall Goat Animator.SetFloat Drunked 1");
        Assert.False(Shown("WaterBottle") || Shown("Refrences/Drink"));
        Assert.True(Get<Animator>("Goat").GetCurrentAnimatorStateInfo(0).IsName("DrinkWater"));
        Run("step 29.9");
        Assert.Equal(1, Get<Animator>("Goat").GetFloat("Drunked"));
        Run("step 0.2");
        Assert.Equal(0, Get<Animator>("Goat").GetFloat("Drunked"));
    }

    [Fact]
    public void MovingCarWreckedKnocksGoatBackAndReturnsToPath()
    {
        Play(Variables.ModeType.CAREERMODE);
        PlayerRegdoll.enableRagDoll = true;
        Run("touch Goat/GoatFace CarPath0\nstep 0.2");
        Assert.Equal("Untagged", Find("CarPath0").tag);
        Assert.Equal("80/400", Target);
        Assert.True(Get<Rigidbody>("Goat").velocity.z < -50);
        Assert.True(Get<PlayerRegdoll>("Goat").isRagdoll);
        Run("step 30");
        Assert.Equal("MovingCar", Find("CarPath0").tag);
        Assert.True(Vector3.Distance(Find("MovingCarsPaths/Path0/Point0").transform.position, Find("CarPath0").transform.position) < 2);
    }

    [Fact]
    public void CarPathWrapsToFirstPoint()
    {
        Play(Variables.ModeType.FREEMODE);
        var car = Get<CarControllerCartoon>("CarPath0");
        car.pathIndex = 3;
        car.transform.position = car.path[3].position;
        Run("step 0.02");
        Assert.Equal(0, car.pathIndex);
    }

    [Fact]
    public void TrainHitIsScoredAndBackOnTrackThirtySecondsLater()
    {
        Play(Variables.ModeType.CAREERMODE);
        Run("step 1\ntouch Goat/GoatFace Train\nstep 1");
        var train = Get<TrainController>("Train");
        Assert.False(train.enabled);
        Assert.Equal("100/400", Target);
        Run("step 29.1");
        Assert.True(train.enabled);
        Assert.Equal("Train", train.tag);
        Assert.InRange(train.transform.position.z, 0, 3);
    }
}
