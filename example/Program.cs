using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, loads the first one and plays as a player would. It reads the
/// main menu, picks career level 1, holds the gas pedal, steering round slower traffic with the steer
/// buttons and the brake pedal, until the score screen shows and reads it.
/// The game's own log goes to stderr; stdout has what the player reads.
/// </summary>
public static class Program
{
    static TextWriter screen;

    public static void Main()
    {
        screen = Console.Out;
        Console.SetOut(Console.Error);
        Scenes.Register();
        SceneManager.LoadScene(0);
        StandIn.RunUntil(() => Scenes.Find("Play") && MnGarage.ins, 10f);
        StandIn.Run(1.5f);
        if (MnPopup.ins.window.activeSelf)
        {
            Say(MnPopup.ins.headerLabel.text + ": " + MnPopup.ins.infoLabel.text);
            Click("Accept");
            StandIn.Run(1f);
        }
        MnUiMain ui = MnUiMain.ins;
        Say("Level " + ui.maxLevelLb.text + "   " + ui.userName.text + "   Cash " + ui.cashLabel.text + "   Gold " + ui.goldLabel.text);

        Click("Play");
        Click("Career");
        Click("Level1");
        PopupLevelInfo info = UnityEngine.Object.FindObjectOfType<PopupLevelInfo>();
        Say(info.missionInfoLabel.text + "   Reward " + info.rewardLabel.text + "   Car " + info.carName.text);
        Click("StartRace");

        StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isStarted && UnityEngine.Object.FindObjectOfType<InputCor>(), 20f);
        Scenes.Find("Gas").SendMessage("OnMouseDown");
        Func<bool> scored = () => MnUiScore.ins.refAlphaButtons.activeSelf;
        for (int i = 0; i < 60 && !StandIn.RunUntil(() => Dodge() && scored(), 5f); i++)
        {
            if (MnArena.ins.isAction)
                Say("Time " + MnUiControl.ins.timerLabel.text + "   Speed " + UIGame.ins.speed.label.text + "   Distance " + MnMission.ins.totalDistance.ToString("F2") + " KM   Near misses " + MnUiControl.ins.nearMissLabel.text);
        }

        MnUiScore s = MnUiScore.ins;
        Say(s.missionInfoLb.text);
        Say("Distance    " + s.totalDistanceLb.text + "   +" + s.totalDistancePrizeLb.text);
        Say("Top speed   " + s.topSpeedLb.text + "   +" + s.topSpeedPrizeLb.text);
        Say("Time        " + s.timeLb.text + "   +" + s.timePrizeLb.text);
        Say("Overtakes   " + s.overtakesLb.text + "   +" + s.overtakesPrizeLb.text);
        Say(s.missionStatusLb.text + "     +" + s.missionPrizeLb.text);
        Say("Score " + s.totalScoreLb.text + "   Cash +" + s.totalPrizeLb.text + (s.bestScoreIcon.activeSelf ? "   New best score!" : ""));
    }

    static float lane;

    // As a player: a slower car ahead in the lane moves the car a lane over, with the steer buttons held until it is there.
    static bool Dodge()
    {
        Transform car = MnArena.ins.myAvatar.transform;
        TrafficCar[] traffic = MnWorld.ins.GetComponentsInChildren<TrafficCar>();
        // Whether a traffic car is within width of x, between from and to units ahead of the car.
        Func<float, float, float, float, bool> near = (x, width, from, to) => Array.Exists(traffic, t => Math.Abs(t.transform.position.x - x) < width && t.transform.position.z - car.position.z > from && t.transform.position.z - car.position.z < to);
        Func<float, bool> free = x => x >= -6f && x <= 3f && !near(x, 2f, -5f, 25f);
        if (!free(lane))
            lane = free(lane + 3f) ? lane + 3f : free(lane - 3f) ? lane - 3f : lane;
        bool close = near(car.position.x, 1.7f, 0f, 5f);
        Scenes.Find("Brake").SendMessage(close ? "OnMouseDown" : "OnMouseUp");
        // Each button's release centres the steering, so one release does for both.
        Scenes.Find(car.position.x < lane - 0.3f ? "Right" : "Left").SendMessage(Math.Abs(car.position.x - lane) > 0.3f ? "OnMouseDown" : "OnMouseUp");
        return true;
    }

    static void Click(string button)
    {
        UICamera.Notify(Scenes.Find(button), "OnClick", null);
        StandIn.Frame();
    }

    static void Say(string line)
    {
        screen.WriteLine(line);
    }
}
