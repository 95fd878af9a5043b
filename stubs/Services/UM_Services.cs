// Stand-in for the mobile services plug-in (game service, interstitial ads, sharing): signs in and loads ads only when ServicesStandIn says so; records achievements and shares.
using System;
using UnityEngine;

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
    public static Action OnPlayerConnected;

    public bool IsConnected;
    public UM_Player Player;

    public void Connect()
    {
        if (IsConnected || !ServicesStandIn.gameServiceSignedIn) return;
        IsConnected = true;
        Player = new UM_Player();
        if (OnPlayerConnected != null) OnPlayerConnected();
    }

    public void ShowLeaderBoardsUI()
    {
        Debug.Log("Leaderboards shown");
    }

    public void UnlockAchievement(string id)
    {
        if (!ServicesStandIn.achievements.Contains(id)) ServicesStandIn.achievements.Add(id);
    }
}

// The signed-in game service player.
public class UM_Player
{
    public string Name = "Player";
    public Action<Texture2D> BigPhotoLoaded;

    public void LoadBigPhoto()
    {
        if (BigPhotoLoaded != null) BigPhotoLoaded(new Texture2D(128, 128));
    }
}

public static class UM_AdManager
{
    public static Action OnInterstitialLoaded;
    public static Action OnInterstitialLoadFail;
    public static Action OnInterstitialClosed;

    internal static bool loaded;

    public static void Init()
    {
    }

    public static void LoadInterstitialAd()
    {
        loaded = ServicesStandIn.adsReady;
        Action done = loaded ? OnInterstitialLoaded : OnInterstitialLoadFail;
        if (done != null) done();
    }

    // The ad is closed on the next frame.
    public static void ShowInterstitialAd()
    {
        if (!loaded) return;
        loaded = false;
        StandInLater.Add(() => { if (OnInterstitialClosed != null) OnInterstitialClosed(); });
    }
}

public static class UM_ShareUtility
{
    public static void TwitterShare(string text)
    {
        ServicesStandIn.shares.Add(text);
    }
}
