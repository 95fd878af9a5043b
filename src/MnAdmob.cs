/*
 * Keeps one interstitial ad ready: the ad manager's load callback sets adReady, showing, a failed
 * load or closing clears it, and closing starts a new load.
 */
using UnityEngine;

public class MnAdmob : Singleton<MnAdmob> 
{
	public bool adReady;

	private void Start () 
	{
		// The handlers are attached before Init and the first load, so the result of that load
		// reaches them.
		UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
		UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
		UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
		
		UM_AdManager.Init();
		LoadAd();
	}

	public void LoadAd(){
		MnDebug.Log("LoadAd");
		// Skips loading while an ad is already marked ready.
		if (!adReady){
		    UM_AdManager.LoadInterstitialAd();
		}
	}
	
	/// <summary>
	/// Returns false without showing when nothing is loaded; after a failed load, only another
	/// LoadAd call or a close starts a new load.
	/// </summary>
	public bool ShowAd(){
		MnDebug.Log("ShowAd");
		if (adReady){
			UM_AdManager.ShowInterstitialAd();
			adReady = false;
			return true;
		} else {
			return false;
		}
	}

	void HandleOnInterstitialClosed(){
		MnDebug.Log("HandleOnInterstitialClosed");
		adReady = false;
		LoadAd();
	}

	void HandleOnInterstitialLoadFail(){
		MnDebug.Log("HandleOnInterstitialLoadFail");
		adReady = false;
	}

	void HandleOnInterstitialLoaded (){
		MnDebug.Log("HandleOnInterstitialLoaded");
		adReady = true;
	}
	
	private void OnDestroy(){
		UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
		UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
		UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
	}
}
