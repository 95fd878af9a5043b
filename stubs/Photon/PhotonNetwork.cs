// Stand-in for Photon PUN (PhotonNetwork): offline mode is a local room; online mode talks to an in-process stand-in server. Callbacks go by name to every active MonoBehaviour on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
    public static bool InstantiateInRoomOnly = true;
    public static bool autoJoinLobby = true;
    /// <summary>
    /// In this stub the two rates are plain fields that change nothing; in PUN they set how many
    /// times a second messages and OnPhotonSerializeView updates go out.
    /// </summary>
    public static int sendRate = 20;
    public static int sendRateOnSerialize = 10;

    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(-1);

    // The stand-in server's rooms that have players.
    internal static readonly List<Room> serverRooms = new List<Room>();

    static bool offline;

    public static bool offlineMode
    {
        get { return offline; }
        set
        {
            if (value == offline) return;
            if (value && connected)
            {
                Debug.LogError("Can't start offline mode while connected.");
                return;
            }
            offline = value;
            room = null;
            connected = value;
            player = new PhotonPlayer(value ? 1 : -1);
            if (value) Callback("OnConnectedToMaster");
        }
    }

    public static bool connectedAndReady
    {
        get { return connected; }
    }

    public static bool inRoom
    {
        get { return room != null; }
    }

    public static bool isMasterClient
    {
        get { return offline || (room != null && room.masterClientId == player.ID); }
    }

    public static PhotonPlayer[] playerList
    {
        get { return room != null ? room.players.ToArray() : new PhotonPlayer[] { player }; }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (offline || connected) return false;
        connected = true;
        Callback(autoJoinLobby ? "OnJoinedLobby" : "OnConnectedToMaster");
        return true;
    }

    public static void Disconnect()
    {
        if (!connected) return;
        if (room != null && !offline) LeaveServerRoom();
        offline = false;
        room = null;
        connected = false;
        player = new PhotonPlayer(-1);
        Callback("OnDisconnectedFromPhoton");
    }

    // Offline, this joins the local room.
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!connected || room != null) return false;
        if (offline)
        {
            MakeRoom("offline room", 0);
            Callback("OnJoinedRoom");
            return true;
        }
        // The expected custom room properties are ignored here; PUN joins only a room whose custom
        // properties match them.
        Room found = serverRooms.Find(r => r.open && r.visible && (r.maxPlayers == 0 || r.players.Count < r.maxPlayers)
            && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers));
        if (found == null)
        {
            Callback("OnPhotonRandomJoinFailed");
            return true;
        }
        player = new PhotonPlayer(found.nextId++);
        found.players.Add(player);
        room = found;
        Callback("OnJoinedRoom");
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || room != null) return false;
        byte max = roomOptions != null ? roomOptions.maxPlayers : (byte)0;
        string name = roomName ?? Guid.NewGuid().ToString();
        MakeRoom(name, max);
        if (!offline) serverRooms.Add(room);
        Callback("OnCreatedRoom");
        Callback("OnJoinedRoom");
        return true;
    }

    public static bool LeaveRoom()
    {
        if (room == null) return false;
        if (!offline) LeaveServerRoom();
        room = null;
        if (!offline) player = new PhotonPlayer(-1);
        Callback("OnLeftRoom");
        return true;
    }

    static void MakeRoom(string name, byte max)
    {
        if (!offline) player = new PhotonPlayer(1);
        room = new Room(name, max);
        room.players.Add(player);
        room.masterClientId = player.ID;
    }

    // The room stays on the server while remote players are in it.
    static void LeaveServerRoom()
    {
        room.Remove(player);
        if (room.players.Count == 0) serverRooms.Remove(room);
    }

    internal static void Callback(string method, object arg = null)
    {
        StandInLater.Add(() => StandIn.Broadcast(method, arg));
    }

    internal static void Reset()
    {
        offline = false;
        connected = false;
        room = null;
        player = new PhotonPlayer(-1);
        serverRooms.Clear();
    }
}

public class PhotonPlayer
{
    public readonly int ID;

    public PhotonPlayer(int id)
    {
        ID = id;
    }

    public override bool Equals(object obj)
    {
        PhotonPlayer other = obj as PhotonPlayer;
        return other is object && other.ID == ID;
    }

    public override int GetHashCode()
    {
        return ID;
    }

    public static bool operator ==(PhotonPlayer a, PhotonPlayer b)
    {
        return a is null ? b is null : a.Equals(b);
    }

    public static bool operator !=(PhotonPlayer a, PhotonPlayer b)
    {
        return !(a == b);
    }
}

public class Room
{
    public readonly string name;
    public readonly byte maxPlayers;
    public bool open = true;
    public bool visible = true;

    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int masterClientId;
    internal int nextId = 2;

    internal Room(string name, byte maxPlayers)
    {
        this.name = name;
        this.maxPlayers = maxPlayers;
    }

    // The master passes to the lowest ID left.
    internal void Remove(PhotonPlayer p)
    {
        players.Remove(p);
        if (p.ID == masterClientId && players.Count > 0)
        {
            masterClientId = players[0].ID;
            foreach (PhotonPlayer q in players) masterClientId = Math.Min(masterClientId, q.ID);
        }
    }
}

public class RoomOptions
{
    public byte maxPlayers;
    public bool cleanupCacheOnLeave = true;
    public Hashtable customRoomProperties;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}
