/*
 * Wraps the in-app purchase manager in a connect, purchase and restore flow that reports results
 * through two callbacks. Awake connects billing. PurchaseItem subscribes to the manager's
 * purchase-finished event and starts a purchase, and the handler unsubscribes before reporting to
 * OnPurchaseFinish. RestorePuchases follows the same subscribe-once pattern, reports to
 * OnRestoreFinish, and then shows a result popup.
 */
using UnityEngine;

public class MnPurchase : Singleton<MnPurchase>
{
    public static bool isAmazon = false;
    /// <summary>
    /// Set by the button that started the purchase; receives true on success.
    /// </summary>
    public System.Action<bool> OnPurchaseFinish;
    /// <summary>
    /// Multicast: each non-consumable PurchaseButton adds its own handler, so one restore notifies
    /// every such button.
    /// </summary>
    public System.Action<bool> OnRestoreFinish;

    void Awake()
    {
        base.Awake();
        Setup();
    }

    void Setup()
    {
        // Subscribe before Init so the connection result cannot arrive with no handler attached.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
        SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        // One-shot handler: removing itself means calling Setup again does not leave duplicate
        // subscriptions behind.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;

        if (result.isSuccess)
        {
            MnDebug.Log("OnBillingConnectFinishedAction True");
        }
        else
        {
            MnDebug.Log("OnBillingConnectFinishedAction False");
        }
    }

    public void PurchaseItem(string product)
    {
        if (SA_Singleton<UM_InAppPurchaseManager>.instance.IsInited)
        {
            MnDebug.Log("PurchaseItem: " + product);
            // Subscribed per purchase and removed in the handler, so each purchase delivers
            // exactly one result here.
            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
            SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(product);
        }
        else
        {
            MnDebug.Log("Init");
            // Starts the connection again for a later attempt, and reports failure at once so the
            // caller's waiting popup switches to a failure message.
            Setup();
            OnPurchaseFinish(false);
        }
    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;

        if (OnPurchaseFinish != null)
        {
            // The callback is invoked before logging; the log reads result.product, so it expects
            // the product to be filled in.
            OnPurchaseFinish(result.isSuccess);
        }

        MnDebug.Log("Product " + result.product.id + result.isSuccess);
    }

    //Getting previous purchases on the device and restoring non consumable products
    public void RestorePuchases()
    {
        // Same one-shot pattern as purchases: the handler below unsubscribes itself.
        UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction += OnPurchasesRestoreFinishedAction;
        SA_Singleton<UM_InAppPurchaseManager>.instance.RestorePurchases();
    }

    void OnPurchasesRestoreFinishedAction(UM_BaseResult result)
    {
        UM_InAppPurchaseManager.OnPurchasesRestoreFinishedAction -= OnPurchasesRestoreFinishedAction;
        if (OnRestoreFinish != null)
        {
            // Buttons handle the restore first. Their OnSuccess may set the popup text, but
            // RestoreSuccessPopup runs afterwards and replaces it with the restore message.
            OnRestoreFinish(result.IsSucceeded);
        }

        RestoreSuccessPopup(result.IsSucceeded);
    }

    void RestoreSuccessPopup(bool value)
    {
        Singleton<MnPopup>.ins.Show(null);
        Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("Store");

        if (value)
        {            
            Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("RestoreSuccessful");
        }
        else
        {            
            Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("RestoreFailed");
        }
    }
}
