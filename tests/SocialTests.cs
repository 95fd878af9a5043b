/*
 * Checks the gift popup, sign-in through the game service and Facebook, and achievement
 * thresholds. ServicesStandIn flags decide each outcome, and its lists record what was sent. Gold
 * and labels update after a short delay, so the tests wait before reading them.
 */
using UnityEngine;
using Xunit;

public class SocialTests : GameTest
{
    [Fact]
    public void GiftButtonsPayGoldAndCountDown()
    {
        Menu();
        Click("Gifts");
        MnUiMain ui = MnUiMain.ins;
        Assert.True(ui.refPopupGifts.activeInHierarchy);
        Assert.Equal(Localization.Get("Gifts"), ui.popUpLabel.text);
        UILabel count = ui.refPopupGifts.GetComponentInChildren<GiftCounter>().label;
        StandIn.Frame();
        // Four gifts are open at first. Like, Tweet and Subscribe take three, which leaves the 1
        // read later.
        Assert.Equal("4", count.text);

        Click("Like");
        Click("Tweet");
        Click("Subscribe");
        // The three clicks open two URLs and record one share, and no gold arrives until the delay
        // has passed.
        Assert.Equal(2, StandIn.openedUrls.Count);
        Assert.Single(ServicesStandIn.shares);
        Assert.Equal(0, Player.playerSave.gold);
        StandIn.Run(2.1f);
        Assert.Equal(6, Player.playerSave.gold);
        Assert.Equal("1", count.text);
        Assert.Equal("6", ui.goldLabel.text);
    }

    [Fact]
    public void GameServiceAndFacebookLoginOnlyWhenSignedIn()
    {
        Menu();
        MnUiMain ui = MnUiMain.ins;
        Click("Login");
        Click("Facebook");
        Click("Leaderboard");
        // With neither service signed in, each login attempt leaves its button showing and fbLog
        // false.
        StandIn.Run(1.1f);
        Assert.True(ui.loginButton.activeSelf);
        Assert.True(ui.fbButton.activeSelf);
        Assert.False(Player.profile.fbLog);

        ServicesStandIn.gameServiceSignedIn = true;
        Click("Leaderboard");
        StandIn.Run(1.1f);
        Assert.False(ui.loginButton.activeSelf);
        Assert.Equal("Player", ui.userName.text);
        Assert.NotNull(ui.userSprite.sprite2D);

        ServicesStandIn.facebookSignedIn = true;
        Click("Facebook");
        StandIn.Run(1.1f);
        Assert.False(ui.fbButton.activeSelf);
        Assert.Equal("Facebook User", ui.userName.text);
        Assert.True(MnPlayer.Read<ProfileSave>("profile").fbLog);

        Click("Settings");
        // FacebookLogin in the settings toggles the login. The first click logs out and clears the
        // saved flag, and the second logs in again.
        Click("FacebookLogin");
        StandIn.Run(1.1f);
        Assert.True(ui.fbButton.activeSelf);
        Assert.False(MnPlayer.Read<ProfileSave>("profile").fbLog);
        Click("FacebookLogin");
        StandIn.Run(1.1f);
        Assert.False(ui.fbButton.activeSelf);
    }

    [Fact]
    public void AchievementThresholdsAddUp()
    {
        Menu();
        MnAchs.ins.UnlockLevel(20);
        MnAchs.ins.Overtakes(39);
        MnAchs.ins.TopSpeed(179.9f);
        // The three calls together report exactly these four ids, in this order. 179.9 stays below
        // the speed threshold, which 180 reaches.
        Assert.Equal(new[] { "td_level10", "td_level20", "td_driver", "td_overtaker" }, ServicesStandIn.achievements);
        MnAchs.ins.TopSpeed(180f);
        Assert.Contains("td_speed", ServicesStandIn.achievements);
    }
}
