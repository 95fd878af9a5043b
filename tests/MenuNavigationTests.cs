/*
 * Walks the Play, Back, Endless, scene and day-time pages to a night race, and checks that arena
 * mode needs 500 cash both when the mode is chosen and when the day time is chosen. Shown uses
 * activeInHierarchy, so a page under a hidden parent counts as hidden.
 */
using UnityEngine;
using Xunit;

public class MenuNavigationTests : GameTest
{
    static bool Shown(GameObject page)
    {
        return page.activeInHierarchy;
    }

    [Fact]
    public void PlayBackAndEndlessNightLoadsTheRace()
    {
        Menu();
        MnUiMain ui = MnUiMain.ins;
        Click("Play");
        Assert.True(Shown(ui.refMode));
        Assert.False(Shown(ui.refMain));
        Click("Back");
        Assert.True(Shown(ui.refMain));
        Assert.False(Shown(ui.refModes));

        Click("Play");
        Click("Endless");
        Assert.True(Shown(ui.refScene));
        Assert.False(Shown(ui.refMode));
        Click("Highway");
        Assert.True(Shown(ui.refDayTime));
        Click("Back");
        Assert.True(Shown(ui.refScene));
        Click("Highway");
        Click("Night");
        Assert.True(StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isStarted, 20f));
        Assert.Equal(5, MnLoader.loadedLevel);
        // The night endless race loads level 5 with the endless level asset and hides the general
        // UI.
        Assert.Same(MnAssets.ins.assetLevelEndless, MnMission.ins.assetLevel);
        Assert.False(Shown(ui.refGeneral));
        Assert.NotNull(MnArena.ins.myAvatar);
    }

    [Fact]
    public void ArenaNeeds500CashAtTheModeAndAtTheDayTime()
    {
        Menu();
        MnUiMain ui = MnUiMain.ins;
        Player.playerSave.cash = 499;
        // 499 is one short of the 500 needed. Saving it lets the disk read below confirm that
        // nothing was charged.
        Player.playerSave.Save();
        Click("Play");
        Click("Arena");
        Assert.True(Shown(ui.refPopupCash));
        Assert.Equal(Localization.Get("YouDontHaveEnoughCash"), ui.popUpLabel.text);
        Assert.False(Shown(ui.refScene));
        Assert.Equal(499, Player.playerSave.cash);
        Assert.Equal(499, MnPlayer.Read<PlayerSave>("player").cash);

        Click("Close");
        Player.playerSave.cash = 500;
        // Exactly 500 passes the gate at the mode. Dropping to 100 before Day makes the day-time
        // gate refuse too; a second later no arena has loaded and cash is still 100.
        Click("Arena");
        Assert.True(Shown(ui.refScene));
        Click("Highway");
        Player.playerSave.cash = 100;
        Click("Day");
        Assert.True(Shown(ui.refPopupCash));
        StandIn.Run(1f);
        Assert.True(MnGarage.ins && !MnArena.ins);
        Assert.Equal(100, Player.playerSave.cash);
    }
}
