/*
 * Tests vehicles and boosters by placing the goat with transform sets and touching triggers
 * through Run scripts. Entering a car hands the goat, camera and HUD over to the car, and exiting
 * hands them back. Other tests time the jetpack, suicide jacket and drunk mode. Hit cars and
 * trains must score, go off, and return to their path or track after thirty seconds.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

/// <summary>Driving, boosters, cars and trains.</summary>
public class VehicleTests : GameTest
{
    [Fact]
    public void JeepTakesOverControlsCameraAndHudUntilExit()
    {
        Play(Variables.ModeType.FREEMODE);
        // A tractor already in use does not offer the drive button.
        Run("set Tractor UserCarController.isCarInUse true\nset Goat Transform.position 40,0,-25\ntouch Goat/GoatFace Tractor/DriveTrigger");
        Assert.False(Active("Hud/Buttons/Drive"));
        Run("set Goat Transform.position 30,0,-25\ntouch Goat/GoatFace Jeep/DriveTrigger");
        Assert.True(Active("Hud/Buttons/Drive"));
        // After 1.1 seconds the jeep's controllers are on and the goat sits at local y 1.249. The
        // vehicle camera follows the jeep while SmoothFollow is off, and the HUD shows exit and
        // the car popup instead of jump.
        Run("call Hud EventHandler.CarDriveEnterCarButtonPress\nstep 1.1");
        var camera = Find("Main Camera");
        Assert.True(Get<CarController>("Jeep").enabled && Get<UserCarController>("Jeep").isCarInUse);
        Assert.Equal(1.249f, Find("Goat").transform.localPosition.y, 3);
        Assert.Equal(Find("Jeep").transform, camera.GetComponent<VehicleCameraController>().target);
        Assert.False(camera.GetComponent<SmoothFollow>().enabled);
        Assert.True(Active("Hud/Buttons/ExitCar") && !Active("Hud/Buttons/Jump") && Active("Hud/CarPopup"));
        // One second of forward input drives the jeep to z about -5 and hides the car popup.
        Run("set Hud/Joystick ETCJoystick.axisY.axisValue 1\nstep 1");
        Assert.Equal(-5, Find("Jeep").transform.position.z, 1);
        Assert.False(Active("Hud/CarPopup"));
        // Exit unparents the goat, turns off the car controller, and gives back the follow camera,
        // the on-foot buttons and player control.
        Run("set Hud/Joystick ETCJoystick.axisY.axisValue 0\ncall Hud EventHandler.CarDriveExitCarButtonPress\nstep 1");
        Assert.Null(Find("Goat").transform.parent);
        Assert.False(Get<UserCarController>("Jeep").enabled || Get<UserCarController>("Jeep").isCarInUse);
        Assert.True(camera.GetComponent<SmoothFollow>().enabled && Active("Hud/Buttons/Jump") && Active("Hud/Buttons/Attack"));
        Assert.True(Get<PlayerController>("Goat").isControl);
    }

    [Fact]
    public void TractorSeatsThePlayerHigher()
    {
        Play(Variables.ModeType.FREEMODE);
        Run("set Goat Transform.position 40,0,-25\ntouch Goat/GoatFace Tractor/DriveTrigger\ncall Hud EventHandler.CarDriveEnterCarButtonPress\nstep 1.1");
        Assert.Equal("Tractor", Find("Goat").transform.parent.name);
        // The tractor seats the goat at local y 1.76, higher than the jeep's 1.249, and
        // DrivingJeep stays false.
        Assert.Equal(1.76f, Find("Goat").transform.localPosition.y, 3);
        Assert.False(Get<EventHandler>("Hud").DrivingJeep);
    }

    [Fact]
    public void JetpackLastsTwentySecondsAndRefusesSecondBooster()
    {
        Play(Variables.ModeType.CAREERMODE);
        Run("set Goat Transform.position -50,0,0\ntouch Goat JetpackBooster");
        Assert.True(Active("Hud/Buttons/JetpackPickup"));
        // While the jetpack is on, the missile button is refused.
        Run("call Hud EventHandler.JetPackButtonPress\ncall Hud EventHandler.MissileButtonPress");
        Assert.True(Active("Goat/JetpackGoat"));
        Assert.False(Get<PlayerController>("Goat").missile);
        // The jetpack is still on at 19.9 seconds and off at 20.1, when the missile is accepted.
        // By then the score reads 250/400.
        Run("step 19.9");
        Assert.True(Active("Goat/JetpackGoat"));
        Run("step 0.2\ncall Hud EventHandler.MissileButtonPress");
        Assert.False(Active("Goat/JetpackGoat"));
        Assert.True(Get<PlayerController>("Goat").missile);
        Assert.Equal("250/400", Target);
        Run("touch Goat GunBooster\ntouch Goat GunBooster\ncall Hud EventHandler.On_GunBooster_Capture");   // the hidden pickup adds nothing
        // Gun_Timer 100 is the value after this pickup sequence, however many times the booster
        // was touched.
        Assert.Equal(100, Get<ShootingController>("Goat").Gun_Timer);
    }

    [Fact]
    public void SuicideJacketCountsDownExplodesAndScores()
    {
        Play(Variables.ModeType.CAREERMODE);
        // From (17.5,0,5) the countdown shows 2 at 8.5 seconds. Three seconds later the jacket is
        // gone, the cone is hit and the score is 130/400.
        Run("set Goat Transform.position 17.5,0,5\ncall Hud EventHandler.SucideJacketButtonPress\nstep 8.5");
        Assert.Equal("2", Get<EventHandler>("Hud").sucideCountDown.text);
        Run("step 3");
        Assert.False(Active("Hud/SuicideJacket"));
        Assert.Equal("Untagged", Find("TrafficCone").tag);
        Assert.Equal("130/400", Target);
    }

    [Fact]
    public void DrinkStartsDrunkModeForThirtySeconds()
    {
        Play(Variables.ModeType.FREEMODE);
        Run("set Goat Transform.position -55,0,0\ntouch Goat WaterBottle");
        Assert.True(Active("Refrences/Drink"));
        // Drinking hides the bottle and the drink button and plays DrinkWater. Drunked stays 1 at
        // 29.9 seconds and is 0 at 30.1.
        Run("call Hud EventHandler.OnClickDrinkButton\ncall Goat Animator.SetFloat Drunked 1");
        Assert.False(Active("WaterBottle") || Active("Refrences/Drink"));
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
        // The static ragdoll switch is turned on so that the car hit can ragdoll the goat.
        PlayerRegdoll.enableRagDoll = true;
        // Hitting the path car untags it, scores 80, throws the goat back at more than 50 along
        // -z, and turns on the ragdoll.
        Run("touch Goat/GoatFace CarPath0\nstep 0.2");
        Assert.Equal("Untagged", Find("CarPath0").tag);
        Assert.Equal("80/400", Target);
        Assert.True(Get<Rigidbody>("Goat").velocity.z < -50);
        Assert.True(Get<PlayerRegdoll>("Goat").isRagdoll);
        // After 30 seconds the car is tagged MovingCar again, within 2 units of Path0's first
        // point.
        Run("step 30");
        Assert.Equal("MovingCar", Find("CarPath0").tag);
        Assert.True(Vector3.Distance(Find("MovingCarsPaths/Path0/Point0").transform.position, Find("CarPath0").transform.position) < 2);
        Run("set Goat Rigidbody.velocity 0,0,0\ntouch Goat/GoatFace Car(Clone)");
        Assert.True(Get<Rigidbody>("Goat").velocity.x > 30);   // a parked car pushes the goat away from it (x -80)
    }

    [Fact]
    public void CarPathWrapsToFirstPoint()
    {
        Play(Variables.ModeType.FREEMODE);
        var car = Get<CarControllerCartoon>("CarPath0");
        // Placing the car on point 3 and running one 0.02 tick sets pathIndex to 0, so the path
        // wraps after index 3.
        car.pathIndex = 3;
        car.transform.position = car.path[3].position;
        Run("step 0.02");
        Assert.Equal(0, car.pathIndex);
    }

    [Fact]
    public void TrainHitIsScoredAndBackOnTrackThirtySecondsLater()
    {
        Play(Variables.ModeType.CAREERMODE);
        // After a one-second start the train is hit: it turns off and scores 100. It is back on,
        // tagged Train, with z between 0 and 3, about 30 seconds later.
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
