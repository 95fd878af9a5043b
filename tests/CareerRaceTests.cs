/*
 * Plays career level 1 to its score screen and checks the rewards, saves and energy that follow.
 * One test wins with the car ghosted through traffic; the other lets the 60 second timer run out,
 * then fails again with less energy. StartLevel walks the menu to a started race and returns the
 * InputCor found in the scene, which the tests use to drive. Scored is the wait condition for the
 * score screen. Seconds reads the number before the first space of a time label.
 */
using System;
using UnityEngine;
using Xunit;

public class CareerRaceTests : GameTest
{
    static InputCor StartLevel(string level)
    {
        Click("Play");
        Click("Career");
        Click(level);
        Click("StartRace");
        // Loading is given up to 20 seconds of run time before the test fails.
        Assert.True(StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isStarted, 20f));
        return UnityEngine.Object.FindObjectOfType<InputCor>();
    }

    static bool Scored()
    {
        // MnUiScore.ins is checked first because it is null until the score screen exists. Active
        // alpha buttons mark the screen as finished.
        return MnUiScore.ins && MnUiScore.ins.refAlphaButtons.activeSelf;
    }

    static float Seconds(UILabel label)
    {
        // A label of "60.0 S" splits to "60.0" and parses to 60.
        return float.Parse(label.text.Split(' ')[0]);
    }

    [Fact]
    public void WinningLevelOnePaysSavesBestAndOpensLevelTwo()
    {
        Menu();
        InputCor pedals = StartLevel("Level1");
        Assert.True(PhotonNetwork.inRoom);
        Assert.NotNull(MnArena.ins.myAvatar.GetComponentInChildren<BodyRefs>());
        Assert.True(Scenes.Find("PauseButton").activeInHierarchy);
        // Traffic is slower than the car: as a ghost it passes what blocks its lane.
        MnArena.ins.myAvatar.GetComponent<GhostEffect>().SetGhostTime(90f);
        pedals.SetGas(1f);
        StandIn.Run(3f);
        Assert.True(MnArena.ins.myAvatar.transform.localPosition.z > 5f);
        // After 3 seconds of a 60 second mission, the timer reads 57.0.
        Assert.Equal("57.0", MnUiControl.ins.timerLabel.text);
        Assert.True(StandIn.RunUntil(Scored, 120f));

        MnUiScore s = MnUiScore.ins;
        Assert.Equal(Localization.Get("MissionCompleted!"), s.missionInfoLb.text);
        Assert.Equal("500", s.missionPrizeLb.text);
        Assert.NotEqual("0", s.overtakesLb.text);
        // The shown time must lie within 0.1 of 80 minus the mission timer still left.
        Assert.InRange(Seconds(s.timeLb), 79.9f - MnMission.ins.timer, 80.1f - MnMission.ins.timer);
        Assert.True(s.bestScoreIcon.activeSelf);
        // Cash is the starting 500 plus the total prize shown.
        Assert.Equal(500 + int.Parse(s.totalPrizeLb.text), Player.playerSave.cash);
        // The saved best score may sit up to 2 below the total shown on screen.
        Assert.InRange(Player.levelSave.score[0], int.Parse(s.totalScoreLb.text) - 2, int.Parse(s.totalScoreLb.text));
        Assert.Equal(1, MnPlayer.Read<LevelSave>("level").maxLevel);
        Assert.Equal(100, Player.playerSave.energy);

        Click("Next");
        Assert.True(StandIn.RunUntil(() => Scenes.Find("Level2") && Scenes.Find("Level2").activeInHierarchy, 10f));
        StandIn.Run(1.1f);
        Assert.Equal(Player.levelSave.score[0].ToString(), Scenes.Find("Level1").GetComponent<LevelButton>().missionLabel.text);
        Assert.True(Scenes.Find("Level2").GetComponent<LevelButton>().arrow.activeSelf);
        // The saved maxLevel is 1 but the label shows "2", one above the stored index.
        Assert.Equal("2", MnUiMain.ins.maxLevelLb.text);
    }

    [Fact]
    public void RunningOutOfTimeLosesCostsEnergyKeepsTheBestAndAgainWithoutEnergyShowsTheWait()
    {
        Menu();
        InputCor pedals = StartLevel("Level1");
        pedals.SetGas(1f);
        StandIn.Run(2f);
        // Two seconds of gas and then coasting cannot reach the goal, so the timer runs down to
        // 0.0.
        pedals.SetGas(0f);
        Assert.True(StandIn.RunUntil(Scored, 90f));
        MnUiScore s = MnUiScore.ins;
        Assert.Equal("0.0", MnUiControl.ins.timerLabel.text);
        Assert.Equal("60.0 S", s.timeLb.text);
        Assert.Equal(Localization.Get("MissionFailed"), s.missionInfoLb.text);
        Assert.Equal("0", s.missionPrizeLb.text);
        // The failure costs 50 of the 100 energy and starts a wait about ten minutes long.
        Assert.Equal(50, Player.playerSave.energy);
        Assert.InRange(Player.playerSave.waitT, DateTime.Now.AddMinutes(9.9), DateTime.Now.AddMinutes(10));
        Assert.Equal(0, Player.levelSave.maxLevel);
        Assert.False(Player.levelSave.unlocked.Get(1));
        int best = Player.levelSave.score[0];
        Assert.True(best > 0 && s.bestScoreIcon.activeSelf);
        // Even a failed race adds its total prize to cash.
        Assert.Equal(500 + int.Parse(s.totalPrizeLb.text), Player.playerSave.cash);

        Click("Home");
        Assert.True(StandIn.RunUntil(() => MnGarage.ins && MnUiMain.ins.refMain.activeInHierarchy, 10f));
        // The second try with 50 energy and no gas scores below the first. It drains energy to 0
        // on disk, shows no best icon and keeps the saved best unchanged.
        StartLevel("Level1");
        Assert.True(StandIn.RunUntil(Scored, 90f));
        Assert.Equal(0, MnPlayer.Read<PlayerSave>("player").energy);
        Assert.False(MnUiScore.ins.bestScoreIcon.activeSelf);
        Assert.True(int.Parse(MnUiScore.ins.totalScoreLb.text) < best);
        Assert.Equal(best, MnPlayer.Read<LevelSave>("level").score[0]);

        // With no energy left, Again returns to the garage's level info, which shows the wait
        // group rather than the start button.
        Click("Again");
        Assert.True(StandIn.RunUntil(() => MnGarage.ins && MnUiMain.ins.refPopupLevelInfo.activeInHierarchy, 10f));
        Assert.True(MnUiMain.ins.refCareerWaitGroup.activeSelf);
        Assert.False(MnUiMain.ins.refStartCareerButton.activeSelf);
    }
}
