// Stand-in for the mobile services plug-in (test switches): what the store, ads, game service and Facebook answer, and what they recorded.
using System.Collections.Generic;

public static class ServicesStandIn
{
    // A purchase or restore of these succeeds; empty means unpaid.
    public static HashSet<string> paidProducts = new HashSet<string>();
    public static bool adsReady;
    public static bool gameServiceSignedIn;
    public static bool facebookSignedIn;
    public static List<string> achievements = new List<string>();
    public static List<string> shares = new List<string>();

    // Also drops the handlers that objects destroyed without messages left on the static events.
    public static void Reset()
    {
        paidProducts.Clear();
        adsReady = false;
        gameServiceSignedIn = false;
        facebookSignedIn = false;
        achievements.Clear();
        shares.Clear();
        UM_GameServiceManager.OnPlayerConnected = null;
        UM_AdManager.OnInterstitialLoaded = null;
        UM_AdManager.OnInterstitialLoadFail = null;
        UM_AdManager.OnInterstitialClosed = null;
        UM_AdManager.loaded = false;
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction = null;
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction = null;
        UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction = null;
        SPFacebook.OnAuthCompleteAction = null;
        SPFacebook.OnUserDataRequestCompleteAction = null;
        MessengerTable.listeners.Clear();
    }
}
