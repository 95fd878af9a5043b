/*
 * Main menu singleton that refreshes player stats and buttons once per second and drives the
 * race-scene start sequence. MnRound calls RaceLevelLoaded when a race level loads, which
 * subscribes a one-shot starter to the room's sync-start event. Career mode then waits one second
 * before starting the round. Arena mode shows a waiting panel, then a found panel, charges 500
 * cash and starts the round five seconds after sync. RaceLevelUnloaded, called from MnRound's
 * OnDestroy, removes every handler this class may have added.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MnUiMain : Singleton<MnUiMain>
{
    public UI2DSprite userSprite;
    public UILabel maxLevelLb;
    public UILabel userName;
    public UILabel cashLabel;
    public UILabel goldLabel;
    public GameObject fbButton;
    public GameObject loginButton;

    public GameObject[] offerButtons;

    public GameObject refGeneral;
    public GameObject refMain;
    public GameObject refSettings;
    public GameObject refModes;
    public GameObject refMode;
    public GameObject refScene;
    public GameObject refDayTime;
    public GameObject refLevelSelectionBoard;

    public GameObject refArenaWait;
    public GameObject refArenaFound;

    public GameObject refPopups;
    public GameObject refPopupStore;
    public GameObject refPopupGifts;
    public GameObject refPopupCash;
    public GameObject refPopupGold;
    public GameObject refPopupOffer;
    public GameObject refPopupLevelInfo;

    public GameObject refStartCareerButton;
    public GameObject refCareerWaitGroup;

    public GameObject refPopupFlags;
    public UILabel popUpLabel;

    public UiOnlineProfile[] onlineProfiles;

    void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        UIHelper.SetMainMenu();

        // Runs UpdateAll immediately and then every second, so the labels follow save changes
        // within a second.
        InvokeRepeating("UpdateAll", 0f, 1f);
    }

    public void DisableAll()
    {
        refGeneral.SetActive(false);

        refMain.SetActive(false);
        refSettings.SetActive(false);
        refModes.SetActive(false);
        refPopups.SetActive(false);
    }

    public void UpdateAll()
    {
        // The stored maximum level is shown one higher, so a saved value of 0 displays as 1.
        maxLevelLb.text = (Singleton<MnPlayer>.ins.levelSave.maxLevel + 1).ToString();
        userName.text = Singleton<MnPlayer>.ins.playerSave.nick;
        cashLabel.text = Singleton<MnPlayer>.ins.playerSave.cash.ToString();
        goldLabel.text = Singleton<MnPlayer>.ins.playerSave.gold.ToString();

        fbButton.SetActive(!Singleton<MnPlayer>.ins.profile.fbLog);
        // The login button shows only while the game service is not connected, and the fb button
        // only while profile.fbLog is false.
        loginButton.SetActive(!SA_Singleton<UM_GameServiceManager>.Instance.IsConnected);

        userSprite.sprite2D = Singleton<MnPlayer>.ins.profile.pPicS;

        // Both offer buttons hide once the "offer" product is recorded as purchased; the array
        // needs at least two entries.
        bool isEnabled = !MnProducts.GetPurchased("offer");
        Singleton<MnUiMain>.ins.offerButtons[0].SetActive(isEnabled);
        Singleton<MnUiMain>.ins.offerButtons[1].SetActive(isEnabled);
    }

    public void FreesMenu()
    {
    }

    public void UnlockAllCarsSuccess()
    {
        Singleton<MnPlayer>.ins.playerSave.allCars = true;

        // Saved at once, then the labels are refreshed without waiting for the next one-second
        // tick.
        Singleton<MnPlayer>.ins.Save();

        UpdateAll();
    }

    public void RestorePurchase()
    {

    }

    void RestoreSuccess()
    {

    }

    void RestoreFailed()
    {
        Singleton<MnPopup>.ins.Show();
        Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("RestoreFailed");
    }

    public void RaceLevelLoaded()
    {
        MnDebug.Log("RaceLevelLoaded");

        DisableAll();

        // Any mode other than "Arena" takes the career path.
        if (Singleton<MnAssets>.ins.gameMode.mode != "Arena")
        {//Career
            Singleton<MnRoom>.ins.OnSyncStart += RaceStarter;
        }
        else
        {//Arena
            Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
            Singleton<MnUiMain>.ins.refModes.SetActive(true);

            Singleton<MnUiMain>.ins.refArenaWait.SetActive(true);

            // In arena, the back button leaves the arena and loads level 2; LoadMainMenu then
            // removes itself from the event.
            UIHelper.OnBackButton += LoadMainMenu;
            Singleton<MnRoom>.ins.OnSyncStart += ArenaStarter;
        }
    }

    public void RaceLevelUnloaded()
    {
        MnDebug.Log("RaceLevelUnloaded");

        // Removing a delegate that was never added has no effect in C#, so all three can be
        // removed whichever mode ran.
        UIHelper.OnBackButton -= LoadMainMenu;
        Singleton<MnRoom>.ins.OnSyncStart -= RaceStarter;
        Singleton<MnRoom>.ins.OnSyncStart -= ArenaStarter;
    }

    void LoadMainMenu()
    {
        Singleton<MnArena>.ins.LeaveArena();
        Singleton<MnLoader>.ins.LoadLevel(2, true);

        UIHelper.OnBackButton -= LoadMainMenu;
    }

    public void RaceStarter() {
        StartCoroutine(eRaceStarter());
        // Unsubscribing right after starting the coroutine makes the starter fire once per
        // subscription.
        Singleton<MnRoom>.ins.OnSyncStart -= RaceStarter;
    }

    IEnumerator eRaceStarter()
    {
        yield return new WaitForSeconds(1f);
        Singleton<MnArena>.ins.RoundStarter();

        yield return null;
    }

    void ArenaStarter()
    {
        StartCoroutine(eArenaStarter());
        Singleton<MnRoom>.ins.OnSyncStart -= ArenaStarter;
    }

    IEnumerator eArenaStarter()
    {
        Singleton<MnUiMain>.ins.DisableAll();
        Singleton<MnUiMain>.ins.refGeneral.SetActive(true);
        Singleton<MnUiMain>.ins.refModes.SetActive(true);
        Singleton<MnUiMain>.ins.refArenaFound.SetActive(true);

        yield return new WaitForSeconds(4f);

        // The 500 cash is deducted only after the four-second found panel, one second before the
        // round starts.
        Singleton<MnPlayer>.ins.AddCash(-500, false, 0);

        Singleton<MnUiMain>.ins.DisableAll();

        yield return new WaitForSeconds(1f);
        Singleton<MnArena>.ins.RoundStarter();

        yield return null;
    }
}
