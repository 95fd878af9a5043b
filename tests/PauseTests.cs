/*
 * Pauses a running career race and checks the "objects" mixer level, the timer, the car and the
 * traffic while paused. It then checks Resume, and Again and Home from the pause window. Objects
 * reads the exposed mixer float, and Traffic takes the positions of all TrafficCar objects under
 * MnWorld.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : RaceTest
{
    static GameObject Window { get { return MnTime.ins.refPauseWindow; } }

    static float Objects()
    {
        float db;
        // GetFloat returns false when the parameter is not exposed, so the assert catches a
        // missing mixer setting.
        Assert.True(MnMixer.ins.mixer.GetFloat("objects", out db));
        return db;
    }

    static Vector3[] Traffic()
    {
        return MnWorld.ins.GetComponentsInChildren<TrafficCar>().Select(c => c.transform.position).ToArray();
    }

    [Fact]
    public void PauseFreezesTheRaceBehindItsWindowAndResumeGoesOn()
    {
        Menu();
        Career("Level1");
        Pedals.SetGas(1f);
        StandIn.Run(3f);

        Click("PauseButton");
        Assert.True(Window.activeSelf);
        // The paused race mutes the "objects" group to -80 dB, and resuming restores 0.
        Assert.Equal(-80f, Objects());
        string time = MnUiControl.ins.timerLabel.text;
        Vector3 car = Car.transform.position;
        Vector3[] traffic = Traffic();
        StandIn.Run(3f);
        Assert.Equal(time, MnUiControl.ins.timerLabel.text);
        Assert.Equal(car, Car.transform.position);
        // Assert.Equal compares the arrays item by item, so any traffic car moving during the
        // pause fails the test.
        Assert.Equal(traffic, Traffic());

        Click("Resume");
        Assert.False(Window.activeSelf);
        Assert.Equal(0f, Objects());
        StandIn.Run(1f);
        Assert.NotEqual(time, MnUiControl.ins.timerLabel.text);
        // One second after resuming, the car has moved more than 3 units on z.
        Assert.True(Car.transform.position.z > car.z + 3f);
    }

    [Fact]
    public void AgainFromPauseRestartsTheRaceAndHomeReturnsToTheMenuUnpaused()
    {
        Menu();
        Career("Level1");
        Pedals.SetGas(1f);
        StandIn.Run(5f);
        Click("PauseButton");
        Click("PauseAgain");
        Started();
        Assert.False(MnTime.isPaused);
        Assert.False(Window.activeSelf);
        // Again from pause puts the car back near its start at z below 1 and leaves energy at 100.
        Assert.True(Car.transform.localPosition.z < 1f);
        Assert.Equal(100, Player.playerSave.energy);

        Click("PauseButton");
        Click("PauseHome");
        Assert.True(StandIn.RunUntil(() => !MnLoader.ins.enabled && MnGarage.ins, 10f));
        // One more frame after loading lets the menu settle before the pause state and mixer are
        // read.
        StandIn.Frame();
        Assert.True(Scenes.Find("Play").activeInHierarchy);
        Assert.False(MnTime.isPaused);
        Assert.False(Window.activeSelf);
        Assert.Equal(0f, Objects());
    }
}
