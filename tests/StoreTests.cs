/*
 * Buys and restores store products, with ServicesStandIn.paidProducts deciding which purchases
 * succeed. Info reads the popup's message, and Owned reads whether a car save, looked up by id, is
 * owned. An unpaid product grants nothing and a paid one grants its reward. A restore after the
 * offer was bought does not pay its cash again.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    static string Info { get { return MnPopup.ins.infoLabel.text; } }

    static bool Owned(byte body)
    {
        return ((AssetCarSave)MnAssets.ins.carSaves.GetByID(body)).owned;
    }

    [Fact]
    public void StoreUnpaidGrantsNothingPaidGrantsCash()
    {
        Menu();
        Click("Store");
        MnUiMain ui = MnUiMain.ins;
        Assert.True(ui.refPopupStore.activeInHierarchy);
        Assert.Equal(Localization.Get("Store"), ui.popUpLabel.text);
        Assert.Equal("$0.99", Scenes.Find("cash1").GetComponent<PurchaseButton>().priceLabel.text);

        Click("cash1");
        Assert.True(MnPopup.ins.window.activeSelf);
        Assert.Equal(Localization.Get("PurchaseFailed"), Info);
        // Cash stays at the starting 500 when the purchase fails.
        Assert.Equal(500, Player.playerSave.cash);
        Click("Accept");

        ServicesStandIn.paidProducts.Add("cash1");
        Click("cash1");
        Assert.Equal(Localization.Format("YouPurchased0Cash", 5000), Info);
        Assert.Equal(5500, Player.playerSave.cash);
        StandIn.Run(1.1f);
        // The save changes at once, but the label shows 5500 only after 1.1 s.
        Assert.Equal("5500", ui.cashLabel.text);
    }

    [Fact]
    public void OfferGrantsCashGoldAndCarOnceAndHidesItsButtons()
    {
        Menu();
        MnUiMain ui = MnUiMain.ins;
        Click("Offer");
        Assert.True(ui.refPopupOffer.activeInHierarchy);
        Assert.Equal(Localization.Get("Offers"), ui.popUpLabel.text);
        StandIn.Frames(3);
        // Three frames let the counter fill in its label before the format is matched.
        Assert.Matches(@"^22:13:\d\d$", ui.refPopupOffer.GetComponentInChildren<OfferCounter>().label.text);

        ServicesStandIn.paidProducts.Add("offer");
        Click("offer");
        Assert.Contains(Localization.Get("PurchaseSuccessful"), Info);
        // The offer adds 10000 cash to the starting 500, gives 10 gold and car 17, and closes the
        // popups.
        Assert.Equal(10500, Player.playerSave.cash);
        Assert.Equal(10, Player.playerSave.gold);
        Assert.True(Owned(17));
        Assert.False(ui.refPopups.activeSelf);
        StandIn.Run(1.1f);
        Assert.False(ui.offerButtons[0].activeSelf);
        Assert.False(ui.offerButtons[1].activeSelf);

        Click("Accept");
        Click("Store");
        Click("Restore");
        Assert.Equal(Localization.Get("RestoreSuccessful"), Info);
        Assert.Equal(10500, Player.playerSave.cash);
    }

    [Fact]
    public void RestoreFailsUnpaidAndRestoresAPaidOffer()
    {
        Menu();
        Click("Store");
        Click("Restore");
        Assert.Equal(Localization.Get("RestoreFailed"), Info);
        Assert.False(Owned(17));
        Click("Accept");

        ServicesStandIn.paidProducts.Add("offer");
        Click("Restore");
        Assert.Equal(Localization.Get("RestoreSuccessful"), Info);
        Assert.True(Owned(17));
        // Restoring an offer that was paid but not yet granted gives the same 10500 cash and car
        // as buying it.
        Assert.Equal(10500, Player.playerSave.cash);
    }
}
