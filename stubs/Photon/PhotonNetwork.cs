// Stand-in for Photon PUN's PhotonNetwork and its room and player types: the Photon cloud, kept in
// this process. Server answers come on a later frame (PlayerLoop.NextFrame) and go to every active
// PunBehaviour. JoinRemotePlayer/LeaveRemotePlayer (stand-in only) play another device.
using System.Collections.Generic;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhotonPlayer
{
    public int ID { get; internal set; }

    public string NickName { get; set; }

    internal GameObject avatar;
}

public class Room
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastActorID;

    public int PlayerCount { get { return players.Count; } }

    public bool IsOpen { get; set; }

    /// <summary>0 means no limit.</summary>
    public byte MaxPlayers { get; set; }
}

public class RoomOptions
{
    public bool IsOpen = true;
    public byte MaxPlayers;
}

public class TypedLobby
{
}

public class NetworkingPeer
{
    /// <summary>The cloud runs in this process.</summary>
    public string CloudRegion { get { return "local"; } }
}

public static class PhotonNetwork
{
    public static bool autoJoinLobby = true;
    public static bool automaticallySyncScene;
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

    internal static PhotonPlayer player = new PhotonPlayer();
    private static readonly List<Room> rooms = new List<Room>();
    private static bool connecting, connected;
    private static int lastViewID;
    private static GameObject avatar;
    private static string avatarPrefab;
    private static Vector3 avatarPosition;
    private static Quaternion avatarRotation;

    static PhotonNetwork()
    {
        PlayerLoop.Resetting += () =>
        {
            autoJoinLobby = true;
            automaticallySyncScene = false;
            player = new PhotonPlayer();
            rooms.Clear();
            room = null;
            connecting = connected = false;
            lastViewID = 0;
            avatar = null;
        };
    }

    /// <summary>The room the local player is in, or null.</summary>
    public static Room room { get; private set; }

    public static bool isMasterClient { get { return room != null && room.players[0] == player; } }

    public static string playerName
    {
        get { return player.NickName; }
        set { player.NickName = value; }
    }

    public static void ConnectUsingSettings(string gameVersion)
    {
        if (connecting || connected)
        {
            return;
        }

        connecting = true;
        PlayerLoop.NextFrame(() =>
        {
            if (connecting)
            {
                connecting = false;
                connected = true;
                // This fires whatever autoJoinLobby says, while PUN, with autoJoinLobby true,
                // joins the lobby and calls OnJoinedLobby instead of OnConnectedToMaster.
                Callback(b => b.OnConnectedToMaster());
            }
        });
    }

    public static void Disconnect()
    {
        if (!connecting && !connected)
        {
            return;
        }

        LeaveRoom(false);
        connecting = connected = false;
        PlayerLoop.NextFrame(() => Callback(b => b.OnDisconnectedFromPhoton()));
    }

    /// <summary>Joins an open room with space, else OnPhotonRandomJoinFailed.</summary>
    public static void JoinRandomRoom()
    {
        PlayerLoop.NextFrame(() =>
        {
            if (!connected || room != null)
            {
                return;
            }

            Room open = FindOpenRoom();
            if (open == null)
            {
                Callback(b => b.OnPhotonRandomJoinFailed(new object[] { (short)32760, "No match found" }));
                return;
            }

            Enter(open, player);
            room = open;
            Callback(b => b.OnJoinedRoom());
        });
    }

    /// <summary>
    /// roomName and typedLobby are ignored here, so a taken name never fails as it does in PUN; the
    /// callback below is OnJoinedRoom alone, without PUN's OnCreatedRoom before it.
    /// </summary>
    public static void CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        PlayerLoop.NextFrame(() =>
        {
            if (!connected || room != null)
            {
                return;
            }

            room = new Room { IsOpen = roomOptions.IsOpen, MaxPlayers = roomOptions.MaxPlayers };
            rooms.Add(room);
            Enter(room, player);
            Callback(b => b.OnJoinedRoom());
        });
    }

    /// <summary>The room stays on the cloud while remote players are in it; objects stay in the scene.</summary>
    public static void LeaveRoom(bool becomeInactive)
    {
        if (room == null)
        {
            return;
        }

        // becomeInactive is ignored, and no OnLeftRoom callback follows, as it does in PUN.
        Leave(room, player);
        room = null;
        avatar = null;
    }

    public static void LoadLevel(string levelName)
    {
        // automaticallySyncScene is never read here; in PUN the master client's LoadLevel also
        // makes the room's other clients load that scene.
        SceneManager.LoadScene(levelName);
    }

    /// <summary>
    /// Clones the Resources prefab as the local player's avatar; every remote player in the room
    /// without one gets the same prefab beside it.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (room == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate " + prefabName + " outside a room");
            return null;
        }

        avatarPrefab = prefabName;
        avatarPosition = position;
        avatarRotation = rotation;
        avatar = Spawn(player, position);
        foreach (var other in room.players.ToArray())
        {
            if (other != player && other.avatar == null)
            {
                other.avatar = Spawn(other, RemotePosition(other));
            }
        }

        return avatar;
    }

    /// <summary>
    /// Stand-in only: a player on another device joins an open room with space (the local
    /// player's when it can), else creates one.
    /// </summary>
    public static void JoinRemotePlayer(string name)
    {
        var other = new PhotonPlayer { NickName = name };
        Room open = FindOpenRoom();
        if (open == null)
        {
            open = new Room { IsOpen = true };
            rooms.Add(open);
        }

        Enter(open, other);
        Debug.Log(name + " joined a room with " + open.PlayerCount + " player(s)");
        if (open == room)
        {
            if (avatar != null)
            {
                other.avatar = Spawn(other, RemotePosition(other));
            }

            Callback(b => b.OnPhotonPlayerConnected(other));
        }
    }

    /// <summary>Stand-in only: a player on another device leaves its room; its avatar is destroyed.</summary>
    public static void LeaveRemotePlayer(string name)
    {
        foreach (var r in rooms)
        {
            PhotonPlayer other = r.players.Find(p => p != player && p.NickName == name);
            if (other != null)
            {
                if (other.avatar != null)
                {
                    Object.Destroy(other.avatar);
                }

                Leave(r, other);
                Debug.Log(name + " left the room");
                if (r == room)
                {
                    Callback(b => b.OnPhotonPlayerDisconnected(other));
                }

                return;
            }
        }

        Debug.LogWarning(name + " is in no room");
    }

    private static Room FindOpenRoom()
    {
        return rooms.Find(r => r.IsOpen && (r.MaxPlayers == 0 || r.PlayerCount < r.MaxPlayers));
    }

    private static void Enter(Room r, PhotonPlayer p)
    {
        p.ID = ++r.lastActorID;
        r.players.Add(p);
    }

    private static void Leave(Room r, PhotonPlayer p)
    {
        r.players.Remove(p);
        p.avatar = null;
        if (r.PlayerCount == 0)
        {
            rooms.Remove(r);
        }
    }

    private static Vector3 RemotePosition(PhotonPlayer other)
    {
        return avatarPosition + new Vector3(5, 0, 0) * (room.players.FindAll(p => p != player).IndexOf(other) + 1);
    }

    private static GameObject Spawn(PhotonPlayer owner, Vector3 position)
    {
        var clone = (GameObject)Object.Instantiate(Resources.Load(avatarPrefab), position, avatarRotation);
        var view = clone.GetComponent<PhotonView>();
        view.owner = owner;
        view.viewID = ++lastViewID;
        return clone;
    }

    private static void Callback(System.Action<PunBehaviour> callback)
    {
        // Only PunBehaviour subclasses are reached here, while PUN also calls these callbacks by
        // name on other MonoBehaviours.
        foreach (var behaviour in Object.FindObjectsOfType<PunBehaviour>())
        {
            callback(behaviour);
        }
    }
}
