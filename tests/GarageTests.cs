/*
 * Buys garage items and checks the cash after each purchase and the owned state after a restart.
 * It also checks the menu car's own turning and a drag turn, the level lock on a gift body, and
 * the popup for missing cash. The last test checks how upgrade prices rise to the maximum and how
 * nitro is priced for the rest of the tank. Press clicks a given button's own object, where Click
 * finds a button by name. Paint reads the colour of the car shown in the garage.
 */
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
    static MnUiGarage Ui { get { return MnUiGarage.ins; } }

    static void Press(Component button)
    {
        // Grid buttons have no unique name, so the notification goes straight to the button's
        // object, followed by one frame.
        UICamera.Notify(button.gameObject, "OnClick", null);
        StandIn.Frame();
    }

    static Color Paint()
    {
        return MnGarage.ins.builderAll.GetComponentInChildren<BodyRefs>().paint.material.color;
    }

    [Fact]
    public void BuyingABodyColourUpgradeAndNosShowsOwnedAndSurvivesARestart()
    {
        Menu();
        // The 100000 covers every purchase: 60000 body gives 40000, 1000 colour gives 39000, wheel
        // gives 36000, 18000 upgrade gives 18000, and 1875 nitro leaves 16125 after the restart.
        Player.playerSave.cash = 100000;
        Click("Garage");
        ButtonBody[] bodies = Ui.gridBody.buttons;
        Assert.Equal(3, bodies.Length);
        Assert.True(bodies[0].selectionMark.activeSelf);
        Assert.True(bodies[2].lockMark.activeSelf);
        Assert.Equal("Rookie", Ui.powersPanel.infos[0].text);

        // Pressing a locked body only previews it, showing its name, top speed and price with the
        // Buy button.
        Press(bodies[2]);
        Assert.Equal("Legend", Ui.powersPanel.infos[0].text);
        Assert.Equal("270 Km/h", Ui.powersPanel.labels[0].text);
        Assert.Equal("60000", Ui.coinPriceLabel.text);
        Assert.True(Ui.buyButton.activeSelf);
        Click("Buy");
        Assert.Equal(40000, Player.playerSave.cash);
        Assert.False(bodies[2].lockMark.activeSelf);
        Assert.True(bodies[2].selectionMark.activeSelf);
        Assert.False(bodies[0].selectionMark.activeSelf);
        Assert.False(Ui.buyButton.activeSelf);

        Click("Colors");
        ButtonColor red = Ui.gridColor.buttons[1];
        Assert.True(red.lockMark.activeSelf);
        Press(red);
        Assert.Equal("1000", Ui.coinPriceLabel.text);
        Click("Buy");
        Assert.Equal(39000, Player.playerSave.cash);
        Assert.False(red.lockMark.activeSelf);
        // Pressing an unowned colour paints the preview black and shows its 2500 price without
        // buying it.
        Press(Ui.gridColor.buttons[2]);
        Assert.Equal(Color.black, Paint());
        Assert.Equal("2500", Ui.coinPriceLabel.text);

        Click("Wheels");
        // Leaving the colour page restores the owned red paint.
        Assert.Equal(new Color(0.8f, 0.1f, 0.1f), Paint());
        Press(Ui.gridWheel.buttons[1]);
        Click("Buy");
        Assert.Equal(36000, Player.playerSave.cash);

        Click("Upgrades");
        Click("Stat0");
        Assert.Equal("18000", Ui.coinPriceLabel.text);
        Click("Upgrade");
        Assert.Equal(18000, Player.playerSave.cash);
        // One speed upgrade raises the Legend from 270 to 285 Km/h.
        Assert.Equal("285 Km/h", Ui.powersPanel.labels[0].text);
        Click("NosUpgrade");
        Assert.Equal("1875", Ui.coinPriceLabel.text);
        Click("Upgrade");
        // 1875 buys a quarter tank, shown as 25.0 and saved as curNos 0.25.
        Assert.Equal("25.0", Ui.powersPanel.labelNos.text);
        Click("Select");
        Assert.True(MnUiMain.ins.refMain.activeSelf);
        Assert.False(Ui.refGarage.activeSelf);
        Assert.Empty(StandIn.errors);

        // Resetting and booting again reloads everything from the saved files, so each value below
        // comes from disk.
        StandIn.Reset();
        Menu();
        AssetCarSave car = MnAssets.ins.currentCarSave;
        Assert.Equal(17, car.id);
        Assert.True(car.owned);
        Assert.Equal(1, car.curColor);
        Assert.Equal(1, car.curWheel);
        Assert.Equal(0.5f, car.upgrades.Get(0));
        Assert.Equal(0.25f, car.curNos);
        Assert.Equal(16125, Player.playerSave.cash);
        Assert.Equal("Legend", Ui.powersPanel.infos[0].text);
        Click("Garage");
        Assert.False(Ui.gridBody.buttons[2].lockMark.activeSelf);
        Assert.True(Ui.gridBody.buttons[2].selectionMark.activeSelf);
    }

    [Fact]
    public void TheMenuCarTurnsByItselfAndADragInTheGarageTurnsItWhileHeld()
    {
        Menu();
        Transform car = MnGarage.ins.builderAll.transform.parent;
        float y = car.localEulerAngles.y;
        StandIn.Run(2f);
        // DeltaAngle handles wrap-around past 360. The menu car turns 10 to 20 degrees in 2
        // seconds on its own.
        Assert.InRange(Mathf.DeltaAngle(y, car.localEulerAngles.y), 10f, 20f);

        Click("Garage");
        GameObject area = Object.FindObjectOfType<DragRotateObject>().gameObject;
        UICamera.Notify(area, "OnPress", true);
        // A drag of -100 on x while pressed turns the car 35 to 55 degrees the other way over 3
        // seconds.
        UICamera.Notify(area, "OnDrag", new Vector2(-100f, 0f));
        y = car.localEulerAngles.y;
        StandIn.Run(3f);
        Assert.InRange(Mathf.DeltaAngle(y, car.localEulerAngles.y), -55f, -35f);
        y = car.localEulerAngles.y;
        StandIn.Run(2f);
        // With no further drag, the next 2 seconds leave the angle unchanged to a whole degree.
        Assert.Equal(y, car.localEulerAngles.y, 0);
    }

    [Fact]
    public void GiftBodyStaysLockedUntilItsLevelAndALegendNeedsTheCash()
    {
        Menu();
        Click("Garage");
        ButtonBody gift = Ui.gridBody.buttons[1], legend = Ui.gridBody.buttons[2];
        Assert.True(gift.giftMark.activeSelf);
        Press(gift);
        Assert.True(Ui.giftLabelObj.activeSelf);
        // The gift asks for level "2" and offers no Buy button. Select keeps the garage open and
        // leaves lastCar at 0.
        Assert.Equal(Localization.Format("RequiresLevel0", "2"), Ui.giftLabel.text);
        Assert.False(Ui.buyButton.activeSelf);
        Click("Select");
        Assert.True(Ui.refGarage.activeSelf);
        Assert.Equal(0, Player.playerSave.lastCar);

        Press(legend);
        // The Legend costs 60000 against 500 cash, so Buy only opens the cash popup; nothing is
        // paid and "car17" stays unowned on disk.
        Click("Buy");
        Assert.True(MnUiMain.ins.refPopupCash.activeInHierarchy);
        Assert.Equal(Localization.Get("YouDontHaveEnoughCash"), MnUiMain.ins.popUpLabel.text);
        Assert.Equal(500, Player.playerSave.cash);
        Assert.True(legend.lockMark.activeSelf);
        Assert.False(MnPlayer.Read<AssetCarSave>("car17").owned);
        Assert.Equal(0, Player.playerSave.lastCar);
        Click("Close");

        // A maxLevel of 1 meets the gift's "level 2" requirement, one above the stored index.
        // Pressing the gift then selects car 1 for free.
        Player.levelSave.maxLevel = 1;
        Press(gift);
        Assert.False(Ui.giftLabelObj.activeSelf);
        Assert.True(Ui.selectButton.enabled);
        Assert.Equal(1, Player.playerSave.lastCar);
        Assert.Equal(500, Player.playerSave.cash);
    }

    [Fact]
    public void UpgradePriceGrowsEachStepUpToTheMaxAndNosSellsTheRestOfTheTank()
    {
        Menu();
        Player.playerSave.cash = 100000;
        // Setting the tank to 0.8 leaves 0.2 to sell. At the 7500 per full tank implied by 1875
        // for 0.25, that costs 1500.
        MnAssets.ins.currentCarSave.curNos = 0.8f;
        Click("Garage");
        Press(Ui.gridBody.buttons[2]);
        Click("Upgrades");
        // Pressing an unowned body is only a preview, so upgrades still apply to the owned car 0,
        // which is saved as "car0".
        Assert.Equal("Rookie", Ui.powersPanel.infos[0].text);
        ButtonUpgrade speed = Ui.gridUpgrade.buttons[0];
        Assert.Equal("%+0.5", speed.valueLabel.text);
        foreach (string price in new[] { "12000", "12500", "13000" })
        {
            Click("Stat0");
            Assert.Equal(price, Ui.coinPriceLabel.text);
            Click("Upgrade");
        }
        // Three steps at 12000, 12500 and 13000 cost 37500 and raise the saved upgrade to 1.5.
        Assert.Equal(100000 - 37500, Player.playerSave.cash);
        Assert.Equal(Localization.Get("Max"), speed.valueLabel.text);
        Assert.Equal("225 Km/h", Ui.powersPanel.labels[0].text);
        Click("Stat0");
        // At the maximum, picking the stat hides both the upgrade button and its price.
        Assert.False(Ui.upgradeButton.activeSelf);
        Assert.False(Ui.coinPriceObj.activeSelf);

        Assert.Equal("+20", Ui.gridUpgrade.nosButton.valueLabel.text);
        Click("NosUpgrade");
        Assert.Equal("1500", Ui.coinPriceLabel.text);
        Click("Upgrade");
        Assert.Equal(Localization.Get("Max"), Ui.gridUpgrade.nosButton.valueLabel.text);
        Assert.Equal("100.0", Ui.powersPanel.labelNos.text);
        Click("NosUpgrade");
        Assert.False(Ui.upgradeButton.activeSelf);
        AssetCarSave saved = MnPlayer.Read<AssetCarSave>("car0");
        Assert.Equal(1.5f, saved.upgrades[0]);
        Assert.Equal(1f, saved.curNos);
    }
}
