using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartLoadsDefaultsShowsMenuAndDailyBonus()
    {
        Boot();

        Assert.True(MnPopup.ins.window.activeSelf);
        Assert.Equal(Localization.Get("DailyBonus"), MnPopup.ins.headerLabel.text);
        Click("Accept");
        StandIn.Run(1.5f);

        MnUiMain ui = MnUiMain.ins;
        Assert.Equal("1", ui.maxLevelLb.text);
        Assert.Equal("500", ui.cashLabel.text);
        Assert.Equal("0", ui.goldLabel.text);
        Assert.Equal(100, Player.playerSave.energy);

        Click("Quit");
        Assert.True(MnPopup.ins.window.activeSelf);
        Assert.Equal(Localization.Get("AreYouSureQuit"), MnPopup.ins.infoLabel.text);
        Click("Accept");
        Assert.True(StandIn.quitCalled);
    }
}
