/*
 * Holds the game's UI button handlers: menu navigation, popups, level loading, continue offers,
 * rewards and store actions. Navigation runs through two static delegates. Each menu method
 * records in OnBackButton where Back should go, and some set OnLastMenu for Select, so Back and
 * Select depend on whichever menu was opened last. Menu methods first call DisableAll on the UI
 * managers and then enable the shared general panel plus their own panel. Level loading builds the
 * scene name from the current game mode, and several actions check cash, gold or energy on
 * MnPlayer before going ahead.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class UIHelper : MonoBehaviour { 
    /// <summary>
    /// Starts as an empty delegate, so SelectButton does nothing, instead of throwing, before any
    /// menu has set it.
    /// </summary>
    public static System.Action OnLastMenu = delegate
    {
    };

    /// <summary>
    /// Starts as an empty delegate for the same reason, covering BackButton.
    /// </summary>
    public static System.Action OnBackButton = delegate
    {
    };

    //Exit Window Yes/No
	public static void QuitButton()
	{
		MnDebug.Log("QuitButton");

        // The quit action is the only entry in the callback list handed to MnPopup.Show; the popup
        // decides when it runs.
        List<EventDelegate> callbacks = new List<EventDelegate>();
        EventDelegate.Set(callbacks, delegate
        {
            Singleton<MnLoader>.ins.Quit();
        });

        Singleton<MnPopup>.ins.Show(callbacks, null);
        Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("Warning");
        Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("AreYouSureQuit");

        Singleton<MnPopup>.ins.acceptLabel.text  = Localization.Get("Accept");
	}

    //Start Career Mode
    public void CareerStartButton()
    {
        Debug.Log("CareerStartButton");
        LoadRacingLevel();
    }

    public static void LoadRacingLevel()
    {
        Debug.Log("LoadRacingLevel");
        Singleton<MnUiMain>.ins.DisableAll();
        // The scene name is the mode's scene with its day time appended, e.g. "City" + "Night"
        // gives "CityNight".
        string scene = Singleton<MnAssets>.ins.gameMode.scene + Singleton<MnAssets>.ins.gameMode.dayTime;
        Singleton<MnLoader>.ins.LoadLevel(scene, true);
    }

    #region Menu
    //Main Menu Buttons
    public void ModeButton()
    {
        Debug.Log("ModeButton");
        // Back from the mode menu leads to the main menu. The chain is: day time back to scene,
        // scene and career back to mode, mode back to main menu, and main menu back to quit.
        OnBackButton = MainMenuButton;
        // DisableAll must come before the SetActive calls; otherwise it would hide the panels just
        // enabled.
        Singleton<MnUiMain>.ins.DisableAll();
        Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
        Singleton<MnUiMain>.ins.refModes.SetActive(true);
        Singleton<MnUiMain>.ins.refMode.SetActive(true);
    }

    public void CareerButton()
    {
        Debug.Log("CareerButton");
        OnBackButton = ModeButton;
        Singleton<MnUiMain>.ins.DisableAll();
        Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
        Singleton<MnUiMain>.ins.refModes.SetActive(true);
        Singleton<MnUiMain>.ins.refLevelSelectionBoard.SetActive(true);
    }

    public void SceneArenaButton()
    {
        // Opens the arena scene menu only when the player has at least 500 cash.
        if (Singleton<MnPlayer>.ins.playerSave.cash >= 500)
        {
            SceneButton();
        }
        else
        {
            Singleton<MnPlayer>.ins.AddCash(-500, false, 0f);
        }
    }

    public void SceneButton()
    {
        Debug.Log("SceneButton");
        OnBackButton = ModeButton;
        Singleton<MnUiMain>.ins.DisableAll();
        Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
        Singleton<MnUiMain>.ins.refModes.SetActive(true);
        Singleton<MnUiMain>.ins.refScene.SetActive(true);
    }
	
	public void DayTimeButton()
    {
        Debug.Log("DayTimeButton");
        OnBackButton = SceneButton;
        Singleton<MnUiMain>.ins.DisableAll();
        Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
        Singleton<MnUiMain>.ins.refModes.SetActive(true);
        Singleton<MnUiMain>.ins.refDayTime.SetActive(true);
    }

    public static void SetMainMenu()
    {
        Debug.Log("SetMainMenu");
        // The main menu is the root: Back asks to quit, and Select returns here.
        OnBackButton = QuitButton;
        OnLastMenu = SetMainMenu;
        Singleton<MnUiMain>.ins.DisableAll();
        Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
        Singleton<MnUiMain>.ins.refMain.SetActive(true);

        //Garage
        if (Singleton<MnGarage>.ins)
        {
            Singleton<MnUiGarage>.ins.DisableAll();
            Singleton<MnUiGarage>.ins.refMain.SetActive(true);
            // Switches to the menu camera and turns off the garage camera; GarageButton does the
            // reverse.
            Singleton<MnGarage>.ins.ResetSelection();
            Singleton<MnGarage>.ins.menuCam.SetActive(true);
            Singleton<MnGarage>.ins.garageCam.SetActive(false);
        }
    }
    
    public void MainMenuButton()
    {
        Debug.Log("MainMenuButton");
        SetMainMenu();
    }

    public void GarageButton()
    {
        Debug.Log("GarageButton");
        OnBackButton = MainMenuButton;
        Singleton<MnUiMain>.ins.DisableAll();
        Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
        Singleton<MnUiGarage>.ins.DisableAll();
        Singleton<MnUiGarage>.ins.refGarage.SetActive(true);
        Singleton<MnUiGarage>.ins.refBodyMenu.SetActive(true);

        if (Singleton<MnGarage>.ins)
        {
            Singleton<MnGarage>.ins.menuCam.SetActive(false);
            Singleton<MnGarage>.ins.garageCam.SetActive(true);
        }
    }

    public void LevelSelectionUpgradeButton()
    {
        Debug.Log("LevelSelectionUpgradeButton");
        GarageButton();
        MenuUpgrade();

        // Assignment then +=, so Select calls CareerButton and then LevelInfoPopup: it returns to
        // the level board with the level info popup open again.
        OnLastMenu = CareerButton;
        OnLastMenu += LevelInfoPopup;
    }

    void LevelInfoPopup()
    {
        Debug.Log("LevelInfoPopup");
        Singleton<MnUiMain>.ins.refPopups.SetActive(true);
        Singleton<MnUiMain>.ins.refPopupLevelInfo.SetActive(true);
        // Exactly one of the two is shown: the start button when energy is above 0, otherwise the
        // wait group.
        Singleton<MnUiMain>.ins.refStartCareerButton.SetActive(Singleton<MnPlayer>.ins.playerSave.energy > 0); 
        Singleton<MnUiMain>.ins.refCareerWaitGroup.SetActive(Singleton<MnPlayer>.ins.playerSave.energy <= 0);
    }

    public void LoginButton()
    {
        Debug.Log("LoginButton");
        SA_Singleton<UM_GameServiceManager>.Instance.Connect();
    }

    public void FacebookButton()
    {
        Debug.Log("FacebookButton");
        if (Singleton<MnPlayer>.ins.profile.fbLog)
        {
            Singleton<MnFacebook>.ins.Logout();
        }
        else
        {
            Singleton<MnFacebook>.ins.Login();
        }
    }

    public void SettingsButton()
    {
        Debug.Log("SettingsButton");
        Singleton<MnUiMain>.ins.refSettings.SetActive(true);
    }

    public void LeaderboardButton()
    {
        Debug.Log("LeaderboardButton");
        // When not connected, this only starts a login and does not open the leaderboards
        // afterwards.
        if (SA_Singleton<UM_GameServiceManager>.Instance.IsConnected)
        {
            SA_Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardsUI();
        }
        else
        {
            LoginButton();
        }
    }

    public void OtherGamesButton()
    {
        Debug.Log("OtherGamesButton");
        Application.OpenURL("http://games.example/other");
    }
    #endregion

    public void Connect()
    {
        MnDebug.Log("Connect");
    }

    //Garage/Shop Buttons
    public void MenuBody()
    {
        Debug.Log("MenuBody");
        // Each garage submenu clears the garage selection and hides the other garage panels before
        // enabling the garage root and its own menu.
        Singleton<MnGarage>.ins.ResetSelection();
        Singleton<MnUiGarage>.ins.DisableAll();
        Singleton<MnUiGarage>.ins.refGarage.SetActive(true);
        Singleton<MnUiGarage>.ins.refBodyMenu.SetActive(true);
    }
        
    public void MenuColor()
    {
        Debug.Log("MenuColor");
        Singleton<MnGarage>.ins.ResetSelection();
        Singleton<MnUiGarage>.ins.DisableAll();
        Singleton<MnUiGarage>.ins.refGarage.SetActive(true);
        Singleton<MnUiGarage>.ins.refColorMenu.SetActive(true);
    }

    public void MenuWheel()
    {
        Debug.Log("MenuWheel");
        Singleton<MnGarage>.ins.ResetSelection();
        Singleton<MnUiGarage>.ins.DisableAll();
        Singleton<MnUiGarage>.ins.refGarage.SetActive(true);
        Singleton<MnUiGarage>.ins.refWheelMenu.SetActive(true);
    }

    public void MenuUpgrade()
    {
        Debug.Log("MenuUpgrade");
        Singleton<MnGarage>.ins.ResetSelection();
        Singleton<MnUiGarage>.ins.DisableAll();
        Singleton<MnUiGarage>.ins.refGarage.SetActive(true);
        Singleton<MnUiGarage>.ins.refUpgradeMenu.SetActive(true);
    }

    public void BackButton()
    {
        Debug.Log("BackButton");
        // Runs whatever the last opened menu stored, possibly several methods after +=.
        OnBackButton();
    }

    public void SelectButton()
    {
        Debug.Log("SelectButton");
        OnLastMenu();
    }
	
	public void BuyButton()
	{
        Debug.Log("BuyButton");
        // The buy and upgrade actions live in delegate lists on MnGarage, which set what these
        // buttons do for the current selection.
        EventDelegate.Execute(Singleton<MnGarage>.ins.buyButtonDelegates);
	}

    public void UpgradeButton()
	{
        Debug.Log("UpgradeButton");
        EventDelegate.Execute(Singleton<MnGarage>.ins.upgradeButtonDelegates);
	}

    public static List<EventDelegate> upgradeButtonDelegates;

    public void ContinueYesButton()
	{
        Debug.Log("ContinueYesButton");
        // Continues only when AddGold reports success for spending one gold; otherwise the window
        // stays open.
        if (Singleton<MnPlayer>.ins.AddGold(-1, false, 0f))
        {
            ContinueSucceed();
        }
    }

    public void ContinueNoButton()
	{
        Debug.Log("ContinueNoButton");
        Singleton<MnUiScore>.ins.CloseContinueWindow(false);
    }

    public void ContinueWatchButton()
    {
        Debug.Log("ContinueWatchButton");
        // Nothing happens when no ad is ready in that placement.
        if (Advertisement.IsReady("rewardedVideoZone"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = delegate(ShowResult result)
            {
                // Any result except Failed continues, so a skipped ad still counts.
                if (result != ShowResult.Failed)
                {
                    ContinueSucceed();
                }
            };
            Advertisement.Show("rewardedVideoZone", options);
        }
    }

    void ContinueSucceed()
    {
        Debug.Log("ContinueSucceed");
        
        // Gives the player's avatar a 2-second ghost effect after continuing, closes the continue
        // window with a positive result and unpauses.
        Singleton<MnArena>.ins.myAvatar.GetComponentInChildren<GhostEffect>().SetGhostTime(2f);
        Singleton<MnUiScore>.ins.CloseContinueWindow(true);

        MnTime.SetPause(false, false);
    }

    //Pause/Score Buttons
    public void HomeButton()
    {
        Debug.Log("HomeButton");
        // Marks the round finished before leaving, then loads scene index 2 and resets navigation
        // to the main menu.
        Singleton<MnArena>.ins.isFinished = true;
        Singleton<MnArena>.ins.LeaveArena();
        Singleton<MnLoader>.ins.LoadLevel(2, true);
        MainMenuButton();
    }

    public void AgainButton()
    {
        Debug.Log("AgainButton");
        Singleton<MnArena>.ins.isFinished = true;
        Singleton<MnPhoton>.ins.LeaveRoom();
        string scene = Singleton<MnAssets>.ins.gameMode.scene + Singleton<MnAssets>.ins.gameMode.dayTime;

        if (Singleton<MnAssets>.ins.gameMode.mode != "Arena")
        {
            // A career retry with no energy left cannot start a race. It goes back to the career
            // board and reopens the level info popup, which then shows the wait group.
            if (Singleton<MnPlayer>.ins.playerSave.energy == 0 && Singleton<MnAssets>.ins.gameMode.mode == "Career")
            {
                NextLevelButton();
                Singleton<MnUiMain>.ins.refPopups.SetActive(true);
                Singleton<MnUiMain>.ins.refPopupLevelInfo.SetActive(true);
                Singleton<MnUiMain>.ins.refStartCareerButton.SetActive(Singleton<MnPlayer>.ins.playerSave.energy > 0);
                Singleton<MnUiMain>.ins.refCareerWaitGroup.SetActive(Singleton<MnPlayer>.ins.playerSave.energy <= 0);
            }
            else
            {
                LoadRacingLevel();
            }
        }
        else
        {
            // An arena retry needs the same 500 cash as SceneArenaButton.
            if (Singleton<MnPlayer>.ins.playerSave.cash >= 500)
            {
                Singleton<MnLoader>.ins.LoadLevel(scene, true);
            }
            else
            {
                Singleton<MnPlayer>.ins.AddCash(-500, false, 0f);
            }
        }
    }

    public void NextLevelButton()
    {
        Debug.Log("NextLevelButton");
        // Picks the menu to return to by mode: the level board for Career, the mode menu
        // otherwise. It then leaves the room and loads scene index 2.
        if(Singleton<MnAssets>.ins.gameMode.mode == "Career")
        {
            CareerButton();
        }
        else
        {
            ModeButton();
        }
        Singleton<MnPhoton>.ins.LeaveRoom();
        Singleton<MnLoader>.ins.LoadLevel(2, true);
    }

    //WatchVideo Buttons
    public void ScoreWindowWatch()
    {
        Debug.Log("ScoreWindowWatch");
        WatchVideo();
    }

    //Featured, social media buttons
    public void FacebookLike()
    {
        Debug.Log("FacebookLike");
        Application.OpenURL("fb://page/000000000000000");
        // Each social button grants 2 gold and adds one to the gift counter.
        Singleton<MnPlayer>.ins.AddGold(2, true, 1f);
        GiftReceived();
    }

    public void TweetUs()
    {
        UM_ShareUtility.TwitterShare(Localization.Format("IAmPlaying01", "#TrafficDriver", "http://games.example/trafficdriver"));
        Debug.Log("TweetUs");
        Singleton<MnPlayer>.ins.AddGold(2, true, 1f);
        GiftReceived();
    }

    public void YoutubeSubscribe()
    {
        Debug.Log("YoutubeSubscribe");
        Application.OpenURL("http://youtube.com/c/SampleChannel");
        Singleton<MnPlayer>.ins.AddGold(2, true, 1f);
        GiftReceived();
    }

    void GiftReceived()
    {
        // The counter defaults to 0 when unset, so the first call stores 1.
        PlayerPrefs.SetInt("giftCount", PlayerPrefs.GetInt("giftCount", 0) + 1);
    }

    public void WatchVideo()
    {
        Debug.Log("WatchVideo");
        Singleton<MnUnityAds>.ins.TryShowRewarded(500);
    }

    //Close popup window
    public void PopupClose()
    {
        Debug.Log("PopupClose");
        Singleton<MnUiMain>.ins.refPopups.SetActive(false);
    }

    //Gifts
    public void StoreButton()
	{
        Debug.Log("StoreButton");
        Singleton<MnUiMain>.ins.popUpLabel.text = Localization.Get("Store");
        // Each popup method sets the shared title label, enables the popup container and then
        // enables its own panel; PopupClose hides only the container.
        Singleton<MnUiMain>.ins.refPopups.SetActive(true);
        Singleton<MnUiMain>.ins.refPopupStore.SetActive(true);
    }

    public void GiftsMenu()
	{
        Debug.Log("GiftsMenu");
        Singleton<MnUiMain>.ins.popUpLabel.text = Localization.Get("Gifts");
        Singleton<MnUiMain>.ins.refPopups.SetActive(true);
        Singleton<MnUiMain>.ins.refPopupGifts.SetActive(true);
    }

    public void OfferMenu()
	{
        Debug.Log("OfferMenu");
        Singleton<MnUiMain>.ins.popUpLabel.text = Localization.Get("Offers");
        Singleton<MnUiMain>.ins.refPopups.SetActive(true);
        Singleton<MnUiMain>.ins.refPopupOffer.SetActive(true);
    }

    public static void NotEnoughCash()
	{
        Debug.Log("NotEnoughMoney");
        Singleton<MnUiMain>.ins.popUpLabel.text = Localization.Get("YouDontHaveEnoughCash");
        Singleton<MnUiMain>.ins.refPopups.SetActive(true);
        Singleton<MnUiMain>.ins.refPopupCash.SetActive(true);
    }

    public static void NotEnoughGold()
    {
        Debug.Log("NotEnoughGold");
        Singleton<MnUiMain>.ins.popUpLabel.text = Localization.Get("YouDontHaveEnoughGold");
        Singleton<MnUiMain>.ins.refPopups.SetActive(true);
        Singleton<MnUiMain>.ins.refPopupGold.SetActive(true);
        // The gold shortage also enables the cash popup.
        Singleton<MnUiMain>.ins.refPopupCash.SetActive(true);
    }

    public void FlagsMenu()
	{
        Debug.Log("FlagsMenu");
        Singleton<MnUiMain>.ins.popUpLabel.text = Localization.Get("Flags");
        Singleton<MnUiMain>.ins.refPopups.SetActive(true);
        Singleton<MnUiMain>.ins.refPopupFlags.SetActive(true);
    }

    public void Unpause()
    {
        MnTime.SetPause(false, false);
    }
	
    public void RestorePurchases()
    {
        Singleton<MnPurchase>.ins.RestorePuchases();
    }

    public void GoldenStartButton()
    {
        MnDebug.Log("GoldenStartButton");
        // Spends one gold to start the level. When that fails, the level info popup is hidden.
        if (Singleton<MnPlayer>.ins.AddGold(-1, false, 0f))
        {
            LoadRacingLevel();
        }
        else
        {
            Singleton<MnUiMain>.ins.refPopupLevelInfo.SetActive(false);
        }
    }
}
