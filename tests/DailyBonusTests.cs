/*
 * Moves the last bonus time back by a given number of days and reboots, to check how the daily
 * streak pays. RestartAfter saves the shifted dailyT, requires an empty error log, and resets the
 * run before booting again, so the next start reads the saved time.
 */
using System;
using UnityEngine;
using Xunit;

public class DailyBonusTests : GameTest
{
    void RestartAfter(double days)
    {
        Player.playerSave.dailyT = DateTime.Now.AddDays(-days);
        Player.playerSave.Save();
        Assert.Empty(StandIn.errors);
        StandIn.Reset();
        PhotonStandIn.Reset();
        Boot();
    }

    [Fact]
    public void StreakGrowsNextDayRestartsAfterTwoDaysAndPaysOnceADay()
    {
        Menu();

        RestartAfter(1.5);
        Assert.True(MnPopup.ins.window.activeSelf);
        // After 1.5 days the streak grows to 2: 2 x 500 brings cash from 500 to 1500.
        Assert.Equal(Localization.Format("Earned0DailyBonus", "2 x 500"), MnPopup.ins.infoLabel.text);
        Click("Accept");
        Assert.Equal(1500, Player.playerSave.cash);

        RestartAfter(2.5);
        // After 2.5 days the streak restarts at 1 x 500, so cash goes to 2000.
        Assert.Equal(Localization.Format("Earned0DailyBonus", "1 x 500"), MnPopup.ins.infoLabel.text);
        Click("Accept");
        Assert.Equal(2000, Player.playerSave.cash);

        RestartAfter(0.9);
        // Under a day later there is no popup, and cash stays 2000.
        Assert.False(MnPopup.ins.window.activeSelf);
        Assert.Equal(1, Player.playerSave.dailySerie);
        Assert.Equal("2000", MnUiMain.ins.cashLabel.text);
    }
}
