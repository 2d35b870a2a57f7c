// Stands in for the multiplayer networking SDK (namespaces Photon.Pun and Photon.Realtime).
// The game server is not rebuilt: this is an offline room on this machine. The local player's
// views are mine, RpcTarget.All runs the [PunRPC] method on the same GameObject, Others reaches
// nobody, and a stream written can be read back in order. The host puts the local player in the
// room with PhotonNetwork.JoinOfflineRoom(nickName).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon.Realtime
{
    /// <summary>
    /// A player in the room.
    /// </summary>
    public class Player
    {
        public string NickName;

        public Player(string nickName)
        {
            NickName = nickName;
        }
    }

    /// <summary>
    /// The room the local player is in.
    /// </summary>
    public class Room
    {
        public readonly List<Player> Players = new List<Player>();

        public int PlayerCount
        {
            get { return Players.Count; }
        }
    }
}

namespace Photon.Pun
{
    using Photon.Realtime;

    public enum RpcTarget
    {
        All,
        Others
    }

    /// <summary>
    /// Marks a method that PhotonView.RPC may call by name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public struct PhotonMessageInfo
    {
    }

    /// <summary>
    /// Values written with SendNext are read back with ReceiveNext in the same order. A written
    /// stream becomes a reading one with new PhotonStream(false, written.ToArray()).
    /// </summary>
    public class PhotonStream
    {
        private readonly Queue<object> data = new Queue<object>();

        public bool IsWriting { get; private set; }

        public PhotonStream(bool write, object[] incomingData = null)
        {
            IsWriting = write;
            if (incomingData != null)
            {
                foreach (object item in incomingData)
                {
                    data.Enqueue(item);
                }
            }
        }

        public void SendNext(object obj)
        {
            if (!IsWriting)
            {
                throw new InvalidOperationException("SendNext on a reading stream");
            }
            data.Enqueue(obj);
        }

        public object ReceiveNext()
        {
            if (IsWriting)
            {
                throw new InvalidOperationException("ReceiveNext on a writing stream");
            }
            return data.Dequeue();
        }

        public object[] ToArray()
        {
            return data.ToArray();
        }
    }

    public class PhotonView : MonoBehaviour
    {
        /// <summary>
        /// True for the local player's view; the host sets it false on a remote copy.
        /// </summary>
        public bool IsMine = true;

        /// <summary>
        /// The local player.
        /// </summary>
        public Player Owner
        {
            get { return PhotonNetwork.LocalPlayer; }
        }

        /// <summary>
        /// All: the [PunRPC] method of that name on this GameObject's components runs now.
        /// Others: there is nobody else in the offline room, so nothing runs.
        /// </summary>
        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            if (target == RpcTarget.Others)
            {
                return;
            }

            if (parameters == null)
            {
                parameters = new object[0];
            }

            bool found = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = FindRpc(behaviour.GetType(), methodName, parameters.Length);
                if (method != null)
                {
                    found = true;
                    method.Invoke(behaviour, parameters);
                }
            }

            if (!found)
            {
                Debug.LogError("PhotonView on " + gameObject.name + " has no [PunRPC] method " + methodName + " taking " + parameters.Length + " arguments");
            }
        }

        private static MethodInfo FindRpc(Type type, string methodName, int parameterCount)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(flags | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == methodName
                        && method.GetParameters().Length == parameterCount
                        && method.IsDefined(typeof(PunRPC), true))
                    {
                        return method;
                    }
                }
            }
            return null;
        }
    }

    public static class PhotonNetwork
    {
        public static Player LocalPlayer = new Player(string.Empty);

        public static Room CurrentRoom { get; private set; }

        public static bool InRoom
        {
            get { return CurrentRoom != null; }
        }

        public static bool InLobby { get; private set; }

        /// <summary>
        /// How many times LeaveRoom was called while in the room.
        /// </summary>
        public static int RoomsLeft { get; private set; }

        /// <summary>
        /// Host side: puts the local player, under that nickname, in a new offline room.
        /// </summary>
        public static void JoinOfflineRoom(string nickName)
        {
            LocalPlayer = new Player(nickName);
            CurrentRoom = new Room();
            CurrentRoom.Players.Add(LocalPlayer);
            InLobby = true;
            Debug.Log("Photon: joined the offline room as " + nickName);
        }

        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (CurrentRoom == null)
            {
                return false;
            }
            CurrentRoom = null;
            RoomsLeft++;
            Debug.Log("Photon: left the room");
            return true;
        }

        public static bool LeaveLobby()
        {
            bool wasInLobby = InLobby;
            InLobby = false;
            return wasInLobby;
        }
    }
}
