/*
 * Opens the career board and checks level 1's button, its info popup and its start controls. It
 * then tests the energy wait and its refill, the gold-paid golden start, and the detour to the
 * upgrade menu and back. Fields of Player.playerSave are set directly before the level is opened,
 * so the popup reads them when it is shown.
 */
using System;
using UnityEngine;
using Xunit;

public class CareerLevelTests : GameTest
{
    /// <summary>
    /// Click runs one frame after each notification, so the board and the popup exist by the time
    /// this returns.
    /// </summary>
    static void OpenLevel(string level)
    {
        Click("Play");
        Click("Career");
        Click(level);
    }

    [Fact]
    public void BoardShowsLevelOneAndItsInfoPopup()
    {
        Menu();
        Click("Play");
        Click("Career");
        MnUiMain ui = MnUiMain.ins;
        Assert.True(ui.refLevelSelectionBoard.activeInHierarchy);
        LevelButton one = Scenes.Find("Level1").GetComponent<LevelButton>();
        Assert.True(one.gameObject.activeInHierarchy);
        Assert.Equal(Localization.Format("Mission0", 1), one.missionLabel.text);
        Assert.True(one.arrow.activeSelf);
        // On a fresh save only Level1 is shown; Level2's button stays inactive.
        Assert.False(Scenes.Find("Level2").activeSelf);

        Click("Level1");
        PopupLevelInfo info = ui.refPopupLevelInfo.GetComponent<PopupLevelInfo>();
        Assert.True(ui.refPopupLevelInfo.activeInHierarchy);
        Assert.Equal(Localization.Format("Drive1KmIn0Secs", 60f, "1.8"), info.missionInfoLabel.text);
        Assert.Equal("500", info.rewardLabel.text);
        Assert.Equal("Rookie", info.carName.text);
        Assert.True(ui.refStartCareerButton.activeSelf);
        Assert.False(ui.refCareerWaitGroup.activeSelf);
        // Choosing Level1 sets curLevel to 0, so the level index counts from zero.
        Assert.Equal(0, Player.levelSave.curLevel);
        Assert.Equal("Career", MnAssets.ins.gameMode.mode);
    }

    [Fact]
    public void NoEnergyShowsTheWaitWhichRefillsWhenItRunsOut()
    {
        Menu();
        Player.playerSave.energy = 0;
        // With zero energy and a wait that ends five minutes ahead, the popup shows the wait group
        // in place of the start button.
        Player.playerSave.waitT = DateTime.Now.AddMinutes(5);
        OpenLevel("Level1");
        // One extra frame lets the wait label refresh from waitT.
        StandIn.Frame();
        MnUiMain ui = MnUiMain.ins;
        Assert.True(ui.refCareerWaitGroup.activeInHierarchy);
        Assert.False(ui.refStartCareerButton.activeSelf);
        // The label counts down from five minutes, so it reads 04:58 or 04:59 depending on the
        // time already passed; the regex allows both.
        Assert.Matches("^04:5[89] " + Localization.Get("Waiting") + "$", ui.refCareerWaitGroup.GetComponentInChildren<CareerWaitingInfo>().label.text);

        // A wait that ended one second ago is over on the next frame. Energy refills to 100 and
        // waitT resets to DateTime.MinValue, and both are checked in the "player" save read back
        // from disk.
        Player.playerSave.waitT = DateTime.Now.AddSeconds(-1);
        StandIn.Frame();
        Assert.True(ui.refStartCareerButton.activeSelf);
        Assert.False(ui.refCareerWaitGroup.activeSelf);
        PlayerSave saved = MnPlayer.Read<PlayerSave>("player");
        Assert.Equal(100, saved.energy);
        Assert.Equal(DateTime.MinValue, saved.waitT);
    }

    [Fact]
    public void GoldenStartNeedsOneGold()
    {
        Menu();
        Player.playerSave.energy = 0;
        Player.playerSave.waitT = DateTime.Now.AddMinutes(10);
        OpenLevel("Level1");
        MnUiMain ui = MnUiMain.ins;
        // With zero gold, GoldenStart closes the info popup and opens the gold popup. A second
        // later the garage is still loaded and no arena exists.
        Click("GoldenStart");
        Assert.False(ui.refPopupLevelInfo.activeSelf);
        Assert.True(ui.refPopupGold.activeInHierarchy);
        Assert.Equal(Localization.Get("YouDontHaveEnoughGold"), ui.popUpLabel.text);
        Assert.Equal(0, Player.playerSave.gold);
        StandIn.Run(1f);
        Assert.True(MnGarage.ins && !MnArena.ins);

        Click("Close");
        // With 2 gold, one golden start leaves 1 in the save. The race starts while energy stays
        // 0, so this start spends gold and not energy.
        Player.playerSave.gold = 2;
        OpenLevel("Level1");
        Click("GoldenStart");
        Assert.Equal(1, MnPlayer.Read<PlayerSave>("player").gold);
        Assert.True(StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isStarted, 20f));
        Assert.Equal(4, MnLoader.loadedLevel);
        Assert.Equal(0, Player.playerSave.energy);
    }

    [Fact]
    public void UpgradeCarFromTheLevelInfoReturnsToItOnSelect()
    {
        Menu();
        OpenLevel("Level1");
        // UpgradeCar swaps the info popup for the garage upgrade menu and camera. Select then
        // returns to the board with the popup and start button shown again.
        Click("UpgradeCar");
        MnUiMain ui = MnUiMain.ins;
        Assert.True(MnUiGarage.ins.refUpgradeMenu.activeInHierarchy);
        Assert.False(ui.refPopupLevelInfo.activeInHierarchy);
        Assert.True(MnGarage.ins.garageCam.activeSelf);

        Click("Select");
        Assert.True(ui.refLevelSelectionBoard.activeInHierarchy);
        Assert.True(ui.refPopupLevelInfo.activeInHierarchy);
        Assert.True(ui.refStartCareerButton.activeSelf);
    }
}
