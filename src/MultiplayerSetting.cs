using UnityEngine;
using Photon.Pun;

/// <summary>
/// Kept across scene loads for an online match; PlayerChoiceHandler removes it offline.
/// </summary>
public class MultiplayerSetting : MonoBehaviour
{
    public static MultiplayerSetting settings;

    public int playersInRoom;

    void Awake()
    {
        if (settings && settings != this)
        {
            Destroy(gameObject);
            return;
        }
        settings = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        playersInRoom = PhotonNetwork.InRoom ? PhotonNetwork.CurrentRoom.PlayerCount : 0;
    }
}
