using UnityEngine;

/// <summary>
/// The race's round. On Start it joins or creates the room; the room's lock spawns the avatars
/// (MnClient), its sync start starts the round (MnUiMain), and the round ends once.
/// </summary>
public class MnArena : Singleton<MnArena> {

    public GameObject avatarPrefab;
    public MultiSpawner spawner;

    public bool isStarted;
    public bool isFinished;
    public bool isAction { get { return isStarted && !isFinished; } }

    [HideInInspector]
    public OnlineAvatar myAvatar;
    // Indexed by Photon player ID; slot 0 stays empty.
    [HideInInspector]
    public OnlineAvatar[] onlineAvatars = new OnlineAvatar[0];

    public System.Action OnRoundStarted = () => { };
    public System.Action<bool> OnRoundEnded = (bool win) => { };

    void Start() {
        // A race reloaded from a paused score or pause screen starts unpaused.
        MnTime.SetPause(false);
        MnPhoton.ins.JoinOrCreateRoom();
    }

    public void GetPlayers() {
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
            Fit(player.ID);
    }

    public void SpawnAvatar(int id) {
        Fit(id);
        GameObject go = Instantiate(avatarPrefab);
        go.transform.SetParent(spawner.ParentTransform(id, PhotonNetwork.playerList.Length));
        go.transform.Reset();

        OnlineAvatar avatar = go.GetComponent<OnlineAvatar>();
        avatar.playerID = id;
        onlineAvatars[id] = avatar;
        if (id == PhotonNetwork.player.ID)
            myAvatar = avatar;

        // Other players' saves are not sent, so every car is built from the local car save.
        BuilderAll builder = go.GetComponentInChildren<BuilderAll>();
        builder.BuildData(new BuilderData(MnAssets.ins.currentCarSave));
        builder.BuildAll();
    }

    // Grows onlineAvatars to hold the given ID, keeping the avatars already stored.
    void Fit(int id) {
        if (id >= onlineAvatars.Length)
            System.Array.Resize(ref onlineAvatars, id + 1);
    }

    public void RoundStarter() {
        if (isStarted)
            return;
        isStarted = true;
        OnRoundStarted();
    }

    /// <summary>
    /// Acts once for a started round, so leaving the room after a win does not turn it into a loss.
    /// </summary>
    public void RoundEnded(bool win) {
        if (!isStarted || isFinished)
            return;
        isFinished = true;
        OnRoundEnded(win);
    }

    public void LeaveArena() {
        MnPhoton.ins.LeaveRoom();
    }
}
