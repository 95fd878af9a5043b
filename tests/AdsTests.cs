using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void RewardedVideoPaysCashOnlyWhenAnAdIsReady()
    {
        Menu();
        Click("Gifts");
        Click("Video");
        // With no ad ready the video pays nothing: 1.5 s later cash is still 500.
        StandIn.Run(1.5f);
        Assert.Equal(500, Player.playerSave.cash);

        ServicesStandIn.adsReady = true;
        Click("Video");
        Assert.Equal(500, Player.playerSave.cash);
        StandIn.Run(2f);
        Assert.Equal(1000, Player.playerSave.cash);
        Assert.Equal("1000", MnUiMain.ins.cashLabel.text);
    }

    [Fact]
    public void SplashRetriesUntilAnAdIsReady()
    {
        Menu();
        StandIn.Run(3f);
        // Three seconds with no ad leave a TryShowSplash invoke still pending, so the splash keeps
        // retrying.
        Assert.True(MnUnityAds.ins.IsInvoking("TryShowSplash"));
        ServicesStandIn.adsReady = true;
        StandIn.Run(1.1f);
        // Once an ad is ready, no retry is expected to be left pending within 1.1 s.
        Assert.False(MnUnityAds.ins.IsInvoking("TryShowSplash"));
    }

    [Fact]
    public void InterstitialShowsOnceAndReloadsAfterClosing()
    {
        Menu();
        // With no ad ready no interstitial is loaded, so ShowAd gives false.
        Assert.False(MnAdmob.ins.ShowAd());

        ServicesStandIn.adsReady = true;
        MnAdmob.ins.LoadAd();
        Assert.True(MnAdmob.ins.ShowAd());
        Assert.False(MnAdmob.ins.ShowAd());
        // The close callback runs on this frame; the game is expected to reload then, which
        // succeeds while adsReady is true.
        StandIn.Frame();
        Assert.True(MnAdmob.ins.ShowAd());
        ServicesStandIn.adsReady = false;
        // This close leads to a reload that fails with adsReady false, so nothing is left to show.
        StandIn.Frame();
        Assert.False(MnAdmob.ins.ShowAd());
    }

    [Fact]
    public void ContinueByVideoOnlyWithAReadyAd()
    {
        Menu();
        Click("Play");
        Click("Career");
        Click("Level1");
        Click("StartRace");
        Assert.True(StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isStarted, 20f));
        StandIn.Run(1f);
        // After the crash, the next frame is expected to show the continue panel with the game
        // paused.
        MnClient.ins.ClientCrash();
        StandIn.Frame();
        MnUiScore score = MnUiScore.ins;
        Assert.True(score.refContinuePanel.activeSelf);
        Assert.True(MnTime.isPaused);

        // Without a ready ad the video continue changes nothing.
        Click("ContinueVideo");
        Assert.True(score.refContinuePanel.activeSelf);
        Assert.True(MnTime.isPaused);

        ServicesStandIn.adsReady = true;
        Click("ContinueVideo");
        Assert.False(score.refContinuePanel.activeSelf);
        Assert.False(MnTime.isPaused);
        GhostEffect ghost = MnArena.ins.myAvatar.GetComponent<GhostEffect>();
        // The continued car starts in the ghost state, with toggleObjects[0] hidden.
        Assert.False(ghost.toggleObjects[0].activeSelf);
        // Set again while hidden, the ghost lasts 2 s from then and blinks once a second.
        StandIn.Run(1.5f);
        ghost.SetGhostTime(2f);
        StandIn.Run(1.2f);
        Assert.False(ghost.objects[0].activeSelf);
        Assert.True(ghost.toggleObjects[0].activeSelf);
        // Long after the 2 s ghost has ended, the race is still running and toggleObjects[0] is
        // shown again.
        StandIn.Run(11f);
        Assert.False(MnArena.ins.isFinished);
        Assert.True(ghost.toggleObjects[0].activeSelf);
    }
}
