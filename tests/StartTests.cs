/*
 * Boots with no saves and checks the first-start state: the daily bonus popup, the starting level,
 * cash, gold and energy, the rotating hints and the quit prompt.
 */
using System.Collections.Generic;
using System.Linq;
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
        Assert.Equal(Localization.Get("Accept"), MnPopup.ins.acceptLabel.text);
        Click("Accept");
        StandIn.Run(1.5f);

        MnUiMain ui = MnUiMain.ins;
        Assert.Equal("1", ui.maxLevelLb.text);
        Assert.Equal("500", ui.cashLabel.text);
        Assert.Equal("0", ui.goldLabel.text);
        Assert.Equal(100, Player.playerSave.energy);

        TextSlider hints = Object.FindObjectOfType<TextSlider>();
        var labels = new HashSet<UILabel>();
        // Samples every 0.5 s for 12 s. More label objects than distinct texts shows that labels
        // are replaced while the hints cycle through six texts.
        for (int i = 0; i < 24; i++)
        {
            StandIn.Run(0.5f);
            labels.UnionWith(hints.GetComponentsInChildren<UILabel>());
        }
        Assert.True(labels.Count > 6);
        Assert.Equal(6, labels.Select(l => l.text).Distinct().Count());
        Assert.Contains(labels, l => l.text == Localization.Format("Day0", "1"));

        Click("Quit");
        Assert.True(MnPopup.ins.window.activeSelf);
        Assert.Equal(Localization.Get("AreYouSureQuit"), MnPopup.ins.infoLabel.text);
        Click("Accept");
        // Accepting the prompt must reach the quit call, which is recorded in StandIn.quitCalled.
        Assert.True(StandIn.quitCalled);
    }
}
