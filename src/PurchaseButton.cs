/*
 * Drives one store button, from showing the product's price through purchase and restore to
 * granting its rewards. On click, TryPurchase shows a waiting popup, points
 * MnPurchase.OnPurchaseFinish at this button and starts the purchase; OnPurchaseFinish then routes
 * to OnSuccess or OnFail. Non-consumable products also listen to restore results and are granted
 * only once, through MnProducts records. OnSuccess adds the configured cash and gold and builds
 * the popup text line by line.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseButton : MonoBehaviour
{
    /// <summary>
    /// Store product id, used both to look up the product and to start the purchase.
    /// </summary>
    public string id;
    public int cash;
    public int gold;    
    public UILabel priceLabel;
    UM_InAppProduct product;

    void Awake()
    {
        // Looked up once in Awake, so the product must already be known to the purchase manager
        // when this button wakes.
        product = SA_Singleton<UM_InAppPurchaseManager>.Instance.GetProductById(id);
        priceLabel.text = product.LocalizedPrice;

        if (product.IsConsumable == false)
        {
            // Only non-consumables can be restored, so only they subscribe; OnDestroy removes the
            // same handler under the same condition.
            Singleton<MnPurchase>.ins.OnRestoreFinish += TryRestore;
        }        
    }

    void OnClick()
    {
        TryPurchase();
    }

    public void TryPurchase()
    {
        Singleton<MnPopup>.ins.Show(null);

        Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("Store");
        Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("Waiting");

        // Plain assignment replaces any handler left by another button, so only the most recently
        // clicked button receives the result.
        Singleton<MnPurchase>.ins.OnPurchaseFinish = OnPurchaseFinish;
        Singleton<MnPurchase>.ins.PurchaseItem(id);
    }

    public void OnPurchaseFinish(bool value)
    {
        // Unsubscribes first, so each click handles exactly one result.
        Singleton<MnPurchase>.ins.OnPurchaseFinish -= OnPurchaseFinish;

        if (value)
        {
            OnSuccess();
        }
        else
        {
            OnFail();
        }
    }

    public void OnSuccess()
    {
        if (product.IsConsumable == false)
        {
            // A non-consumable that is already recorded is treated as failed, so repeated restores
            // or purchases never grant its cash and gold twice.
            if (MnProducts.GetPurchased(product.id))
            {
                OnFail();
                return;
            }
        }

        Singleton<MnPopup>.ins.Show(null);
        Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("Store");
        // Cleared before appending. If cash is 0 and gold is positive, the text starts with the
        // newline added below.
        Singleton<MnPopup>.ins.infoLabel.text = string.Empty;

        if (cash > 0)
        {
            Singleton<MnPlayer>.ins.AddCash(cash, false, 0f);
            Singleton<MnPopup>.ins.infoLabel.text += Localization.Format("YouPurchased0Cash", cash);
        }

        if (gold > 0)
        {
            Singleton<MnPlayer>.ins.AddGold(gold, false, 0f);
            Singleton<MnPopup>.ins.infoLabel.text += "\n";
            Singleton<MnPopup>.ins.infoLabel.text += Localization.Format("YouPurchased0Gold", gold);
        }

        if (product.IsConsumable == false)
        {
            // Records the product before the success line is appended, so later calls for it take
            // the failure branch above.
            MnProducts.ProductSuccess(product.id);
            Singleton<MnPopup>.ins.infoLabel.text += "\n";
            Singleton<MnPopup>.ins.infoLabel.text += Localization.Get("PurchaseSuccessful");
        }
    }

    public void OnFail()
    {
        Singleton<MnPopup>.ins.Show(null);
        Singleton<MnPopup>.ins.headerLabel.text = Localization.Get("Store");
        Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("PurchaseFailed");
    }

    public void TryRestore(bool value)
    {
        MnDebug.Log("TryRestore: " + value);
        // Restore proceeds only when the restore succeeded, the product is non-consumable and the
        // store reports this product as purchased.
        if (value == false)
        {
            return;
        }

        if (product.IsConsumable)
        {
            return;
        }

        if (SA_Singleton<UM_InAppPurchaseManager>.Instance.IsProductPurchased(product) == false)
        {
            return;
        }

        OnSuccess();
    }

    void OnDestroy()
    {
        if (product.IsConsumable == false)
        {
            // Skips the unsubscribe when no MnPurchase instance exists.
            if (Singleton<MnPurchase>.ins != null)
            {
                Singleton<MnPurchase>.ins.OnRestoreFinish -= TryRestore;
            }            
        }
    }
}
