/*
 * Checks online play in Photon's offline room. Each test first calls PlayOnline, which leaves any
 * room, switches to multiplayer mode, sets the nickname and starts free mode. The test then drives
 * the game with Run scripts and reads back HUD, transform and room state. Dispose undoes the room
 * and nickname after each test, so the static PhotonNetwork state set here does not carry into the
 * next test.
 */
using System;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Online mode in the Photon stand-in's offline room.</summary>
public class MultiplayerTests : GameTest, IDisposable
{
    /// <summary>
    /// xUnit disposes each test's instance once the test ends. Leaving the room and clearing the
    /// nickname resets what PlayOnline changed.
    /// </summary>
    public void Dispose()
    {
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LocalPlayer.NickName = string.Empty;
    }

    /// <summary>Free mode online, as the player with skin index 2.</summary>
    void PlayOnline()
    {
        // Leaving first means Play always starts outside a room, even if an earlier test or step
        // left one joined.
        PhotonNetwork.LeaveRoom();
        UserPrefs.isMultiplayerMode = true;
        // The tests below expect skin 2 for this nickname: material Skin2 on the body and the
        // GoatRagdoll2 prefab for the ragdoll.
        PhotonNetwork.LocalPlayer.NickName = "PlayerIndex2";
        Play(Variables.ModeType.FREEMODE);
    }

    [Fact]
    public void OnlinePlayerShowsRoomAndHealthThenDiesAndLeaves()
    {
        PlayOnline();
        Assert.Equal("Skin2", Get<SkinnedMeshRenderer>("Goat/Body").material.name);
        Assert.Equal("Players Online : 1", Get<Text>("Hud/PlayerCount/PlayersOnline").text);
        Assert.Equal(1f, Get<Image>("Hud/PlayerHealth/Bar").fillAmount);
        // Health 40 gives a fill of 0.4, checked to three places. Together with the full bar at 1,
        // this reads as health over 100.
        Run("set Goat PlayerStats.Health 40\nstep 0.1");
        Assert.Equal(0.4f, Get<Image>("Hud/PlayerHealth/Bar").fillAmount, 3);
        // Zero health turns on the ragdoll and fades the whole HUD to alpha 0.
        Run("set Goat PlayerStats.Health 0\nstep 0.1");
        Assert.True(Get<PlayerRegdoll>("Goat").isRagdoll);
        Assert.Equal(0f, Get<CanvasGroup>("Hud").alpha);
        // The room is left between 3.3 and 3.5 seconds after death: still joined after 3.3, gone
        // after another 0.2.
        Run("step 3.3");
        Assert.True(PhotonNetwork.InRoom);
        Run("step 0.2");
        Assert.False(PhotonNetwork.InRoom);
        Assert.Equal(UserPrefs.PlayerRoomLeftCondition.LevelFail, UserPrefs.roomLeftCondition);
        // Rejoining and running six more seconds checks that a dead player leaves the room only
        // once and not on every frame.
        PhotonNetwork.JoinOfflineRoom("PlayerIndex2");
        Run("step 6");
        Assert.True(PhotonNetwork.InRoom);   // still dead: the room is left once
    }

    [Fact]
    public void CarEnterAndExitRunThroughRpcs()
    {
        PlayOnline();
        // The face collider touches the jeep's drive trigger, then the enter button is pressed.
        // After 1.1 seconds the goat is parented to the jeep.
        Run("touch Goat/GoatFace Jeep/DriveTrigger\ncall Hud EventHandler.CarDriveEnterCarButtonPress\nstep 1.1");
        Assert.Equal(Find("Jeep").transform, Find("Goat").transform.parent);
        Assert.True(Variables.isDrivingCar);
        Run("call Hud EventHandler.CarDriveExitCarButtonPress\nstep 1");
        Assert.Null(Find("Goat").transform.parent);
        Assert.True(Get<CapsuleCollider>("Goat").enabled);
    }

    [Fact]
    public void SerializationWritesThenReadsPositionRotationHealth()
    {
        PlayOnline();
        var player = Get<PlayerController>("Goat");
        Run("set Goat Transform.position 3,0,4\nset Goat PlayerStats.Health 40");
        // A writing stream collects position, rotation and health in that order. The same array is
        // then read back through a reading stream, so both sides must keep this order.
        var written = new PhotonStream(true);
        player.OnPhotonSerializeView(written, new PhotonMessageInfo());
        Assert.Equal(new object[] { new Vector3(3, 0, 4), Quaternion.identity, 40 }, written.ToArray());
        Run("set Goat Transform.position 0,0,0\nset Goat PlayerStats.Health 100");
        player.OnPhotonSerializeView(new PhotonStream(false, written.ToArray()), new PhotonMessageInfo());
        Assert.Equal(new Vector3(3, 0, 4), player.transform.position);
        Assert.Equal(40, Get<PlayerStats>("Goat").Health);
    }

    [Fact]
    public void RagdollRpcPlacesTheSkinsRagdollAndHidesThePlayer()
    {
        PlayOnline();
        // The second RPC argument, 2, matches the GoatRagdoll2 prefab. The clone appears at the
        // goat's position and the body and head are hidden.
        Run("set Goat Transform.position 3,0,4\ncall Goat PhotonView.RPC instatiateRagDoll All 0,2");
        Assert.Equal(new Vector3(3, 0, 4), Find("GoatRagdoll2(Clone)").transform.position);
        Assert.False(Active("Goat/Body"));
        Assert.False(Active("Goat/GoatHead"));
    }

    [Fact]
    public void MovingCarFollowsItsPathOnlyWhereItsViewIsMine()
    {
        PlayOnline();
        Vector3 at = Find("CarPath0").transform.position;
        Run("step 1");
        Assert.NotEqual(at, Find("CarPath0").transform.position);
        // With IsMine false the car does not move over two seconds, so only the owning client
        // drives it along the path.
        Run("set CarPath0 PhotonView.IsMine false");
        at = Find("CarPath0").transform.position;
        Run("step 2");
        Assert.Equal(at, Find("CarPath0").transform.position);
    }

    [Fact]
    public void PauseOnlineKeepsTimeRunningAndHomeLeavesTheRoom()
    {
        PlayOnline();
        // Pausing online leaves timeScale at 1 and hides the restart button.
        Run("call Hud EventHandler.OnPauseClick\nstep 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("LevelExit(Clone)/btn_Restart"));
        // Home online leaves both the room and the lobby before the main menu opens.
        Run("call \"LevelExit(Clone)\" LevelExitListener.onHomeBtnClick\nstep 0.1");
        Assert.False(PhotonNetwork.InRoom);
        Assert.False(PhotonNetwork.InLobby);
        Assert.True(Active("MainMenu"));
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, true)]
    public void PlayerSelectionRemovesKeptMatchObjectsOnlyOffline(bool online, bool kept)
    {
        // PlayOnline sets up the match, then the mode flag is overwritten, so one case tests the
        // offline menu with the online objects present.
        PlayOnline();
        UserPrefs.isMultiplayerMode = online;
        Run("load MenuScene\ncall PlayerSelectionMenu GameObject.SetActive true\nstep 0.1");
        // Casting to bool uses Unity's existence check. Offline (false, false) all three objects
        // are removed; online they are kept.
        Assert.Equal(kept, (bool)UnityEngine.Object.FindObjectOfType<PhotonRoom>());
        Assert.Equal(kept, (bool)UnityEngine.Object.FindObjectOfType<PlayerInfo>());
        Assert.Equal(kept, (bool)UnityEngine.Object.FindObjectOfType<MultiplayerSetting>());
    }
}
