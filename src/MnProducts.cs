/*
 * Records completed non-consumable purchases in PlayerPrefs and applies their one-off rewards. A
 * purchase counts as recorded when the key "Product_" + id exists. ProductSuccess grants the
 * reward for the "offer" product, records it, and closes the main popup layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MnProducts : Singleton<MnProducts>
{
    static Dictionary<string, int> tbl;

    public static bool GetPurchased(string value)
    {
        // Only the key's existence matters here; the stored value is never read.
        return PlayerPrefs.HasKey("Product_" + value);
    }

    static void SetPurchased(string value)
    {
        PlayerPrefs.SetInt("Product_" + value, 1);
    }

    public static void ProductSuccess(string value)
    {
        // Makes repeat calls for the same id do nothing, so a reward is applied at most once per
        // stored record.
        if (GetPurchased(value))
            return;

        // Only "offer" has a reward here; any other id is just recorded.
        switch(value)
        {
            case "offer": Offer(); break;
        }

        SetPurchased(value);
        Singleton<MnUiMain>.ins.refPopups.SetActive(false);
        Singleton<MnUiMain>.ins.refPopupOffer.SetActive(false);
    }

    static void Offer()
    {
        // The cast assumes the entry with ID 17 in carSaves is an AssetCarSave.
        AssetCarSave save = (AssetCarSave)Singleton<MnAssets>.ins.carSaves.GetByID(17);
        save.owned = true;
        save.Save();
    }
}
