// Stand-in for Photon PUN (test controls): adds and removes remote players of the current room and delivers their RPCs.
public static class PhotonStandIn
{
    // Null when not in an online room, or it is closed or full.
    public static PhotonPlayer AddRemotePlayer()
    {
        Room room = PhotonNetwork.room;
        if (room == null || PhotonNetwork.offlineMode || !room.open || (room.maxPlayers > 0 && room.players.Count >= room.maxPlayers)) return null;
        PhotonPlayer p = new PhotonPlayer(room.nextId++);
        room.players.Add(p);
        PhotonNetwork.Callback("OnPhotonPlayerConnected", p);
        return p;
    }

    public static void RemoveRemotePlayer(PhotonPlayer p)
    {
        Room room = PhotonNetwork.room;
        if (room == null || !room.players.Contains(p) || p == PhotonNetwork.player) return;
        room.Remove(p);
        PhotonNetwork.Callback("OnPhotonPlayerDisconnected", p);
    }

    public static void DeliverRPC(PhotonPlayer sender, PhotonView view, string method, params object[] args)
    {
        view.Call(sender, method, args);
    }

    public static void Reset()
    {
        PhotonNetwork.Reset();
    }
}
