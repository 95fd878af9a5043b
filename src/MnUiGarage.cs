/*
 * Garage menu singleton: on start it unpauses time, hides the main and garage roots, then shows
 * only the main root. Other code calls its helpers to hide the purchase controls or to log a
 * connect request.
 */
using UnityEngine;

public class MnUiGarage : Singleton<MnUiGarage>
{
    public Collider selectButton;

    public UILabel coinPriceLabel;
    public GameObject coinPriceObj;

    public GameObject buyButton;
    public GameObject upgradeButton;

    public GameObject giftLabelObj;
    public UILabel giftLabel;

    public GameObject refMain;
    public GameObject refGarage;
    public GameObject refBodyMenu;
    public GameObject refColorMenu;
    public GameObject refWheelMenu;
    public GameObject refUpgradeMenu;

    public PowersPanel powersPanel;

    public GridBody gridBody;
    public GridWheel gridWheel;
    public GridColor gridColor;
    public GridUpgrade gridUpgrade;

    void Start()
    {
        MnTime.SetPause(false);

        // Hiding everything first leaves the main root as the only visible one.
        DisableAll();

        refMain.SetActive(true);
    }

    public void DisableAll()
    {
        refMain.SetActive(false);
        refGarage.SetActive(false);
    }

    public void DisableGarageButtons()
    {
        // Both the collider and its object are turned off, so the select button neither shows nor
        // takes input.
        selectButton.enabled = false;
        selectButton.gameObject.SetActive(false);

        coinPriceObj.SetActive(false);

        buyButton.SetActive(false);
        upgradeButton.SetActive(false);
        giftLabelObj.SetActive(false);
    }

    public void Connect()
    {
        // Only logs; no connection is made here.
        MnDebug.Log("Connect");
    }
}
