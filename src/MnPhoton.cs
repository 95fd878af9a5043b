/*
 * Configures Photon networking and runs the connect, join and leave cycle for rooms. Start sets
 * the send rates, then SetMaxPlayer chooses online mode for more than one player or offline mode
 * for one. Photon callbacks feed MnRoom: joining resets its wait and lock flags and refreshes the
 * player list, and player arrivals and departures are passed on to it. A failed random join falls
 * back to creating a room. isWaiting and isLocked are shared with MnRoom, which reads and sets
 * them too.
 */
using UnityEngine;

public class MnPhoton : Singleton<MnPhoton> {

    /// <summary>
    /// Clients meet only others that connect with the same version string.
    /// </summary>
    string networkVersion = "td_100";

    public byte maxPlayers = 5;

    public bool isWaiting;
    public bool isLocked;
    public float waitTime = 10.0f;

    [HideInInspector]
    public float updateInterval;
    [HideInInspector]
    public float updateIntervalOnSerialize;

    public System.Action OnConnectedToMasterOnline = () => { };

    void Start() {
        PhotonInit();
        SetMaxPlayer(maxPlayers);
    }
    void PhotonInit() {
        PhotonNetwork.InstantiateInRoomOnly = true;
        PhotonNetwork.autoJoinLobby = false;
        PhotonNetwork.sendRate = 20;
        PhotonNetwork.sendRateOnSerialize = 10;
        // At 20 and 10 sends per second these come to 0.05 s and 0.1 s.
        updateInterval = 1f / PhotonNetwork.sendRate;
        updateIntervalOnSerialize = 1f / PhotonNetwork.sendRateOnSerialize;
    }

    void OnApplicationPause(bool value) {
        MnDebug.Log("OnApplicationPause: " + value);
        // A single-player game keeps its offline room when paused.
        if (maxPlayers > 1)
            LeaveRoom();
    }

    void OnApplicationQuit() {
        Disconnect();
    }

    public void SetMaxPlayer(byte value) {
        maxPlayers = value;
        if (maxPlayers > 1) {
            PhotonNetwork.offlineMode = false;
            // Connect does nothing if already connected.
            Connect();
        } else {
            Disconnect();
            PhotonNetwork.offlineMode = true;
        }
    }
    public void Connect() {
        if (!PhotonNetwork.connected) {
            MnDebug.Log("Connect");
            PhotonNetwork.ConnectUsingSettings(networkVersion);
        }
    }

    public void Disconnect() {
        MnDebug.Log("Disconnect");
        LeaveRoom();
        PhotonNetwork.Disconnect();
    }


    public void OnConnectedToMaster() {
        MnDebug.Log("OnConnectedToMasterOnline");
        OnConnectedToMasterOnline();
    }

    public void JoinOrCreateRoom(bool create = false) {
        MnDebug.Log("JoinOrCreateRoom");
        if (!PhotonNetwork.connectedAndReady) {
            MnDebug.Log("Not Connected!");
            return;
        }
        if (PhotonNetwork.inRoom) {
            MnDebug.Log("Already In a Room!!");
            return;
        }
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.maxPlayers = maxPlayers;
        // A leaving player's buffered RPCs and network objects are removed from the room.
        roomOptions.cleanupCacheOnLeave = true;
        if (!create) {
            // Joins any open room, with no property filter and 0 for any player count.
            PhotonNetwork.JoinRandomRoom(roomOptions.customRoomProperties, 0);
        } else {
            // A null name lets the server assign one.
            PhotonNetwork.CreateRoom(null, roomOptions, TypedLobby.Default);
        }
    }

    public void OnPhotonRandomJoinFailed() {
        MnDebug.Log("OnPhotonRandomJoinFailed");
        // After a failed join the player creates the room and so waits in it for others.
        JoinOrCreateRoom(true);
    }

    public void OnCreatedRoom() {
        MnDebug.Log("OnCreatedRoom");
    }

    public void OnJoinedRoom() {
        MnDebug.Log("OnJoinedRoom");
        MnRoom.ins.NewRoom();
        MnRoom.ins.UpdatePlayers();
    }
    public void OnLeftRoom() {
        MnDebug.Log("OnLeftRoom");
        MnRoom.ins.UpdatePlayers();
        isLocked = false;
        // Leaving a room counts as a loss when an arena exists.
        if (MnArena.ins)
            MnArena.ins.RoundEnded(false);
    }
    void OnPhotonPlayerConnected(PhotonPlayer photonPlayer) {
        MnDebug.Log("OnPhotonPlayerConnected");
        MnRoom.ins.PlayerConnected(photonPlayer);
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer photonPlayer) {
        MnDebug.Log("OnPhotonPlayerDisconnected");
        MnRoom.ins.PlayerDisconnected(photonPlayer);
    }

    public void LockRoom() {
        MnDebug.Log("LockRoom");
        isLocked = true;
        // Only the master client hides and closes the room; every client sets isLocked.
        if (PhotonNetwork.isMasterClient) {
            PhotonNetwork.room.visible = false;
            PhotonNetwork.room.open = false;
        }
    }


    public void LeaveRoom() {
        MnDebug.Log("LeaveRoom");
        PhotonNetwork.LeaveRoom();
    }
}
