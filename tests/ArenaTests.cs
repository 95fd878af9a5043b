/*
 * Plays arena races from the main menu against one remote rival added through PhotonStandIn; the
 * rival's spawn, win and leaving are simulated by RPCs and by player removal. The helpers build
 * the setup in order. EnterArena clicks Play, Arena, Highway and Day. Started waits for the room,
 * adds the rival and waits for the race to start. Scored reports when the score screen's alpha
 * buttons are shown. The tests check the waiting and found panels, the 500 entry fee, the distance
 * display, the prizes, and that another race is refused under 500 cash.
 */
using UnityEngine;
using Xunit;

public class ArenaTests : GameTest
{
    static MnUiMain Ui { get { return MnUiMain.ins; } }

    static PhotonPlayer JoinRival()
    {
        PhotonPlayer rival = PhotonStandIn.AddRemotePlayer();
        StandIn.Frame();
        PhotonStandIn.DeliverRPC(rival, MnClient.ins.photonView, "rSpawnMyAvatar", rival.ID);
        return rival;
    }

    void EnterArena()
    {
        Menu();
        Click("Play");
        Click("Arena");
        Click("Highway");
        Click("Day");
    }

    PhotonPlayer Started()
    {
        EnterArena();
        // Waits up to 5 s for the joined room, then up to 8 s of game time for the race with the
        // rival to start.
        Assert.True(StandIn.RunUntil(() => PhotonNetwork.inRoom, 5f));
        PhotonPlayer rival = JoinRival();
        Assert.True(StandIn.RunUntil(() => MnArena.ins.isStarted, 8f));
        return rival;
    }

    static bool Scored()
    {
        return MnUiScore.ins.refAlphaButtons.activeSelf;
    }

    [Fact]
    public void ArenaWaitsForARivalChargesTheFeeAndPaysTheWin()
    {
        EnterArena();
        // Alone in the room for 12 s, the game is still waiting and no race starts.
        StandIn.Run(12f);
        Assert.True(Ui.refArenaWait.activeInHierarchy);
        Assert.False(MnArena.ins.isStarted);

        JoinRival();
        StandIn.Run(2f);
        Assert.False(Ui.refArenaWait.activeInHierarchy);
        Assert.True(Ui.refArenaFound.activeInHierarchy);
        // The rival is found but no fee is charged yet: cash is 500 until the start and 0 after
        // it, so the entry fee is the full 500.
        Assert.Equal(500, Player.playerSave.cash);
        Assert.True(StandIn.RunUntil(() => MnArena.ins.isStarted, 5f));
        Assert.False(Ui.refArenaFound.activeInHierarchy);
        Assert.Equal(0, Player.playerSave.cash);
        Assert.Equal(2, MnRound.ins.onlineAvatarsDistance.Count);

        OnlineAvatar me = MnArena.ins.myAvatar, rival = MnRound.ins.onlineAvatarsDistance.Find(a => a != me);
        // The rival's car is placed 3 units along x from mine, checked to 3 decimal places.
        Assert.Equal(3f, rival.transform.position.x - me.transform.position.x, 3);
        Object.FindObjectOfType<InputCor>().SetGas(1f);
        StandIn.Run(10f);
        // The distance label shows the z gap scaled by 0.01; a gap of 250 local units, for
        // example, reads 2.5. It is checked to one decimal place.
        float gap = (me.transform.localPosition.z - rival.transform.localPosition.z) * 0.01f;
        Assert.Equal(gap, float.Parse(UIGame.ins.distance.label.text), 1);
        Assert.True(gap > 0.2f);
        Assert.Equal(UIGame.ins.distanceColor[0], UIGame.ins.distance.label.color);
        // Moving the rival 100 units ahead must switch the label to the second color; the rival is
        // moved back so the race still ends in a win.
        rival.transform.position += new Vector3(0f, 0f, 100f);
        StandIn.Frame();
        Assert.Equal(UIGame.ins.distanceColor[1], UIGame.ins.distance.label.color);
        rival.transform.position -= new Vector3(0f, 0f, 100f);
        Assert.True(StandIn.RunUntil(Scored, 120f));
        Assert.Equal("1000", MnUiScore.ins.missionPrizeLb.text);
        // Cash after the win equals the total prize shown, as the 500 fee had left it at 0.
        Assert.Equal(int.Parse(MnUiScore.ins.totalPrizeLb.text), Player.playerSave.cash);
    }

    [Fact]
    public void RivalsWinIsMyLossAndAgainIsRefusedUnder500()
    {
        PhotonPlayer rival = Started();
        StandIn.Run(2f);
        // The rival's own avatar view gets rWin from the rival, so the rival wins this race.
        PhotonStandIn.DeliverRPC(rival, MnArena.ins.onlineAvatars[rival.ID].photonView, "rWin", true);
        Assert.True(StandIn.RunUntil(Scored, 20f));
        Assert.Equal("0", MnUiScore.ins.missionPrizeLb.text);
        int cash = Player.playerSave.cash;
        // With the fee paid and no mission prize, cash ends between 1 and 499, below what another
        // race costs.
        Assert.InRange(cash, 1, 499);

        Click("Again");
        // Another race under 500 cash opens the cash popup instead: the loader stays disabled and
        // no fee is taken.
        Assert.True(Ui.refPopupCash.activeInHierarchy);
        Assert.False(MnLoader.ins.enabled);
        Assert.Equal(cash, Player.playerSave.cash);
    }

    [Fact]
    public void RivalLeavingAfterTheLockGivesTheWin()
    {
        PhotonPlayer rival = Started();
        GameObject car = MnArena.ins.onlineAvatars[rival.ID].gameObject;
        PhotonStandIn.RemoveRemotePlayer(rival);
        // The frame delivers the queued OnPhotonPlayerDisconnected callback; the rival's car is
        // then destroyed, which Unity's object comparison reports as false.
        StandIn.Frame();
        Assert.False(car);
        // Only my avatar is left in the distance list, and the race is scored as a win with the
        // 1000 prize.
        Assert.Equal(new[] { MnArena.ins.myAvatar }, MnRound.ins.onlineAvatarsDistance);
        Assert.True(StandIn.RunUntil(Scored, 20f));
        Assert.Equal("1000", MnUiScore.ins.missionPrizeLb.text);
    }
}
