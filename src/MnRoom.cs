/*
 * Runs a room from waiting to start: waits for players, locks the room, then starts the round on
 * every client. While unlocked, each player-list change starts a countdown of waitTime seconds
 * once, and tries to lock when the room is full or the countdown has ended. Locking goes out as a
 * buffered RPC so late joiners lock too; each client then raises OnLockRoom, and the master client
 * sends the start RPC. A player leaving a locked room loses their avatar and may end the round.
 */
using UnityEngine;
using System.Collections;

public class MnRoom : Singleton<MnRoom> {
    [HideInInspector]
    public PhotonView photonView;
    [HideInInspector]
    public float timer;
    Coroutine waitPlayers;

    public System.Action OnUpdatePlayers = () => { };
    public System.Action OnLockRoom = () => { };
    public System.Action OnSyncStart = () => { };

    void Awake() {
        base.Awake();
        photonView = GetComponent<PhotonView>();
    }

    public void NewRoom() {
        MnPhoton.ins.isWaiting = false;
        MnPhoton.ins.isLocked = false;
    }

    public void PlayerConnected(PhotonPlayer photonPlayer) {
        UpdatePlayers();
    }

    public void PlayerDisconnected(PhotonPlayer photonPlayer) {
        // In a locked game the local player leaving is a loss, and being the last one left is a
        // win.
        if (MnPhoton.ins.isLocked) {
            if (PhotonNetwork.player == photonPlayer) {
                MnArena.ins.RoundEnded(false);
            } else {
                if (PhotonNetwork.playerList.Length == 1) {
                    MnArena.ins.RoundEnded(true);
                }
            }
            Destroy(MnArena.ins.onlineAvatars[photonPlayer.ID].gameObject);
            // Emptied now, as the destroy waits for the frame's end, so the lists leave it out.
            MnArena.ins.onlineAvatars[photonPlayer.ID] = null;
        }
        UpdatePlayers();
    }

    public void UpdatePlayers() {
        MnDebug.Log("OnUpdatePlayers");
        if (!MnPhoton.ins.isLocked)
            CheckWaiting();
        OnUpdatePlayers();
    }

    void CheckWaiting() {

        if (!PhotonNetwork.inRoom) {
            CancelWaiting();
            return;
        }
        if (!MnPhoton.ins.isWaiting) {
            MnPhoton.ins.isWaiting = true;
            waitPlayers = StartCoroutine(WaitPlayers());
        }

        if (PhotonNetwork.playerList.Length == MnPhoton.ins.maxPlayers) {
            TryLockRoom();
        } else if(timer == 0) {
            TryLockRoom();
        }
    }

    IEnumerator WaitPlayers() {
        timer = MnPhoton.ins.waitTime;
        while (timer > 0) {
            // Counts in whole seconds of scaled time, so a waitTime of 10 ends after about 10
            // seconds.
            timer--;
            yield return new WaitForSeconds(1);
        }
        timer = 0;
        TryLockRoom();
        yield return null;
    }

    public void CancelWaiting() {
        if (MnPhoton.ins.isWaiting) {
            MnPhoton.ins.isWaiting = false;

            if (waitPlayers != null)
                StopCoroutine(waitPlayers);

            // Setting timer back to waitTime keeps the zero check in CheckWaiting from locking
            // after a cancel.
            timer = MnPhoton.ins.waitTime;
        }


    }

    void TryLockRoom() {
        if (!PhotonNetwork.inRoom)
            return;
        MnDebug.Log("TryLockRoom");

        if (MnPhoton.ins.maxPlayers == 1) {
            // A single-player room locks alone; otherwise at least two players are needed.
            photonView.RPC("rLockRoom", PhotonTargets.AllBuffered);
        } else {
            if (PhotonNetwork.playerList.Length > 1) {
                photonView.RPC("rLockRoom", PhotonTargets.AllBuffered);
            } else {
                MnDebug.Log("STILL WAITING FOR 2!");
            }
        }

    }

    [PunRPC]
    void rLockRoom() {
        // Several clients can each send rLockRoom, so every call after the first is ignored.
        if (MnPhoton.ins.isLocked)
            return;
        MnDebug.Log("rLockRoom");
        CancelWaiting();

        MnPhoton.ins.LockRoom();
        OnLockRoom();

        if (MnPhoton.ins.maxPlayers == 1) {
            // Single-player starts with no delay, online rounds one second after locking.
            Invoke("DelayedSyncStart", 0);
        } else {
            Invoke("DelayedSyncStart", 1);
        }
    }

    void DelayedSyncStart() {
        if (PhotonNetwork.isMasterClient) {
            // Sending through the server means every client, the sender included, receives the
            // start in the same order.
            photonView.RPC("rSyncStart", PhotonTargets.AllBufferedViaServer);
        }
    }

    [PunRPC]
    void rSyncStart() {
        OnSyncStart();
    }
}
