/*
 * Spawns the local player's avatar on every client once the room locks, and handles a local crash.
 * Awake subscribes SpawnMyAvatar to MnRoom's lock event, and OnDestroy removes it. The spawn RPC
 * is buffered, so clients that join later still run it. A crash offers a continue while lives
 * remain, otherwise sends a loss, and pauses either way.
 */
using UnityEngine;

public class MnClient : Singleton<MnClient> {
    [HideInInspector]
    public PhotonView photonView;

    void Awake() {
        base.Awake();
        photonView = GetComponent<PhotonView>();
        MnRoom.ins.OnLockRoom += SpawnMyAvatar;
    }

    public void SpawnMyAvatar() {
        MnArena.ins.GetPlayers();
        photonView.RPC("rSpawnMyAvatar", PhotonTargets.AllBuffered, PhotonNetwork.player.ID);
    }

    [PunRPC]
    void rSpawnMyAvatar(int playerID) {
        MnDebug.Log("rSpawnMyAvatar: " + playerID);
        MnArena.ins.SpawnAvatar(playerID);
    }

    public void DestroyAvatar(int ID) {
        MnDebug.Log("Destroy ID: " + ID);
    }

    public void ClientCrash() {
        if (MnUiScore.ins == null)
            return;
        if (MnMission.ins.remainingLife > 0) {
            MnUiScore.ins.SetContinueWindow();
        } else {
            MnArena.ins.myAvatar.Win(false);
        }
        MnTime.SetPause(true);
        // The life is taken after the check, so the last life still offers a continue.
        MnMission.ins.remainingLife--;
    }

    void OnDestroy() {
        MnRoom.ins.OnLockRoom -= SpawnMyAvatar;
    }

}
