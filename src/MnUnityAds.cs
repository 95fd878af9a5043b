/*
 * Initializes Unity Ads and retries every second to show a splash ad until one is ready. It pays
 * cash when a rewarded video is watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MnUnityAds : Singleton<MnUnityAds> {
    private bool isSplashShown;

    void Start()
    {
        // Test mode follows MnDebug's debugMode flag.
        Advertisement.Initialize("UNITY_ADS_GAME_ID", Singleton<MnDebug>.ins.debugMode);

        Invoke("TryShowSplash", 3f);
    }

    public bool IsAdReady(string zone)
    {
        // No ad counts as ready while the MnLoader component is enabled.
        if (Singleton<MnLoader>.ins.enabled)
        {
            return false;
        }

        return Advertisement.IsReady(zone);
    }

    public void TryShowSplash()
    {
        if (IsAdReady("splash"))
        {
            if (!isSplashShown)
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = delegate (ShowResult result)
                {
                    if(result != ShowResult.Failed)
                    {
                        // Only a non-failed result marks the splash as shown; once an ad is ready,
                        // no further retry is scheduled even if the show fails.
                        isSplashShown = true;
                    }
                };
                Advertisement.Show("splash", options);
            }
        }
        else
        {
            Invoke("TryShowSplash", 1f);
        }
    }

    public void TryShowRewarded(int reward)
    {
        if (IsAdReady("rewardedVideoZone"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = delegate (ShowResult result) {
                // Cash is added only for a finished view; a skipped or failed one pays nothing,
                // and an unready zone does nothing.
                if (result == ShowResult.Finished)
                {
                    Singleton<MnPlayer>.ins.AddCash(reward, true, 1);
                }
            };
            Advertisement.Show("rewardedVideoZone", options);
        }
    }
}
