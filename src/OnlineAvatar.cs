/*
 * Drives a networked car from shared input on the owning client and syncs its controls to the
 * others. Start marks the avatar as local when playerID matches the local Photon player, and
 * disables the component elsewhere, so FixedUpdate runs only for the owner. FixedUpdate smooths
 * steering, copies gas, brake and nitro from MnInput, and spends the nitro stock.
 * OnPhotonSerializeView writes the controls from the owner and reads them on other clients. Horn,
 * sparks and results go out as RPCs.
 */
using UnityEngine;

public class OnlineAvatar : Photon.MonoBehaviour {

    public int playerID = -1;
    public bool isMine;
    public Rigidbody rigidBody;
    public RacingBody racingBody;
    public PlayerEffects playerEffects;
    float smoothDir;

    Coroutine lastCoroutine;

    void Start() {
        isMine = playerID == PhotonNetwork.player.ID;
        enabled = isMine;

        if (isMine) {
            MnArena.ins.myAvatar = this;
        }

        playerEffects.Setup();

        MnTime.OnPause += OnPause;
    }

    // Pausing freezes the car, as it freezes the traffic.
    void OnPause() {
        racingBody.OnGamePause(MnTime.isPaused);
    }

    void FixedUpdate() {
        // Each step moves fixedDeltaTime × 10 of the way, 20% at a 0.02 s step; while paused the
        // step is 0, so steering holds.
        smoothDir = Mathf.Lerp(smoothDir, MnInput.ins.horizontal, MnTime.fixedDeltaTime * 10);
        racingBody.dir = smoothDir;
        racingBody.gas = MnInput.ins.vertical;
        racingBody.brake = MnInput.ins.jump;
        racingBody.nos = MnInput.ins.fires[3];

        if (racingBody.nos > 0) {
            if (MnArena.ins.isAction && MnAssets.ins.tempCarSave.curNos > 0) {
                // The stock drains at 0.1 per second of game time, so a stock of 1 lasts 10
                // seconds.
                MnAssets.ins.tempCarSave.curNos -= (MnTime.fixedDeltaTime * 0.1f);
                if (MnAssets.ins.tempCarSave.curNos < 0) {
                    MnAssets.ins.tempCarSave.curNos = 0;
                    racingBody.nos = 0;
                }
            } else {
                racingBody.nos = 0;
            }
        }

        // Active nitro replaces gas with its own value.
        if (racingBody.nos > 0)
            racingBody.gas = racingBody.nos;
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        if (stream.isReading && isMine)
            return;
        if (stream.isWriting && !isMine)
            return;

        // Readers take the fields in the same order the owner writes them, so the order must match
        // on both sides.
        stream.Serialize(ref racingBody.dir);
        stream.Serialize(ref racingBody.gas);
        stream.Serialize(ref racingBody.brake);
        stream.Serialize(ref racingBody.velocity);
        stream.Serialize(ref racingBody.nos);
    }

    public void Horn() {
        photonView.RPC("rHorn", PhotonTargets.All);
    }

    [PunRPC]
    void rHorn() {
        racingBody.effectsAudio.HornSound();
    }


    public void SetSparkActive(int id) {
        photonView.RPC("rSpark", PhotonTargets.All, id, true);
    }

    public void SetSparkDective(int id) {
        photonView.RPC("rSpark", PhotonTargets.All, id, false);
    }


    [PunRPC]
    void rSpark(int id, bool value) {
        if (id < 0 || id >= playerEffects.sparks.Length)
            return;
        playerEffects.sparks[id].SetActive(value);
    }

    public void Win(bool value) {
        photonView.RPC("rWin", PhotonTargets.AllBuffered, value);
    }

    [PunRPC]
    void rWin(bool value) {
        bool result = value;
        // A result sent from the owner reaches the others reversed, so each client ends the round
        // with its own outcome.
        if (!isMine)
            result = !value;

        MnArena.ins.RoundEnded(result);
    }

    void OnDestroy() {
        MnTime.OnPause -= OnPause;
        // Destroying the avatar stores the session's car save as the current one.
        MnAssets.ins.currentCarSave = MnAssets.ins.tempCarSave;
    }
}
