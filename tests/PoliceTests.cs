/*
 * Drives the police-chase career level through the menus and checks its camera intro, its distance
 * label and both ways it can end. PoliceLevel unlocks and starts Level2, and Km reads the distance
 * label back as a number. One test drives at full gas and wins, with the gap shrinking. The other
 * stands still, so the police closes in until time runs out.
 */
using UnityEngine;
using Xunit;

public class PoliceTests : RaceTest
{
    void PoliceLevel()
    {
        Menu();
        // Both level flags are set before Career looks for the Level2 button.
        Player.levelSave.unlocked = new[] { true, true };
        Career("Level2");
    }

    static float Km(string label)
    {
        Assert.EndsWith(" KM", label);
        // Invariant culture makes the decimal point parse the same on any locale. For example,
        // "1.25 KM" splits into "1.25" and gives 1.25f.
        return float.Parse(label.Split(' ')[0], System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void ChaseShowsThePoliceCarThenItsDistanceUntilTheFinish()
    {
        PoliceLevel();
        PoliceLevel police = Object.FindObjectOfType<PoliceLevel>();
        Transform cam = MnMainCam.ins.transform;
        Assert.True(MnRound.isReverse);
        StandIn.Run(1.5f);
        Assert.True(Vector3.Distance(cam.position, police.lookPos.position) < 0.5f);
        StandIn.Run(2f);
        Assert.True(Vector3.Distance(cam.position, MnMainCam.ins.cams[0].position) < 0.1f);

        Pedals.SetGas(1f);
        StandIn.Run(15f);
        float gap = Km(MnUiControl.ins.policeDistanceLb.text);
        Assert.True(gap > 0.2f);
        Assert.True(StandIn.RunUntil(() => MnArena.ins.isFinished, 30f));
        Assert.Equal(Localization.Get("MissionCompleted!"), MnUiScore.ins.missionInfoLb.text);
        // The gap at the finish must be smaller than the one read 15 s into the drive.
        Assert.True(Km(MnUiControl.ins.policeDistanceLb.text) < gap);
        Assert.True(police.transform.position.z < Car.transform.position.z - 0.6f);
    }

    [Fact]
    public void StandingStillNearMissesAreNotCountedAndThePoliceCatchesUpAsTimeRunsOut()
    {
        // Oncoming traffic reaches the standing car after 20 s; on this seed one passes it before the end.
        Random.InitState(3);
        PoliceLevel();
        Transform police = Object.FindObjectOfType<PoliceLevel>().transform;
        float start = police.position.z;
        AudioSource whoosh = NearColliders.ins.audiosource.source;
        Assert.True(StandIn.RunUntil(() => MnUiControl.ins.timerLabel.text == "20.0", 25f));
        // At the 20.0 reading, the police stands halfway between its start and a point 0.6 behind
        // the car. Starting at z 2 with the car at 20 gives (2 + 19.4) / 2 = 10.7, checked to one
        // decimal place.
        Assert.Equal((start + Car.transform.position.z - 0.6f) / 2f, police.position.z, 1);
        Assert.True(StandIn.RunUntil(() => whoosh.isPlaying, 15f));
        Assert.Equal("", MnUiControl.ins.nearMissLabel.text);
        Assert.True(StandIn.RunUntil(() => MnArena.ins.isFinished, 21f));
        Assert.Equal(Car.transform.position.z - 0.6f, police.position.z, 2);
        Assert.Equal("0.0 KM", MnUiControl.ins.policeDistanceLb.text);
        Assert.Equal(Localization.Get("MissionFailed"), MnUiScore.ins.missionInfoLb.text);
        Assert.Equal("", MnUiControl.ins.nearMissLabel.text);
    }
}
