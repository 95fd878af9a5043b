/*
 * Starts an endless highway race on seed 5 at full gas and samples it every 0.2 s for 20 s,
 * checking the speed meter and the objects that trail the car. Every traffic car seen is kept, so
 * destroyed ones can be told apart from those still alive.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneComponentTests : GameTest
{
    static void Endless()
    {
        Random.InitState(5);
        Click("Play");
        Click("Endless");
        Click("Highway");
        Click("Day");
        Assert.True(StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isAction, 20f));
        Object.FindObjectOfType<InputCor>().SetGas(1f);
    }

    [Fact]
    public void RaceHudShowsMeterFillsAndRoadEndClearsPassedTraffic()
    {
        Menu();
        Endless();
        Assert.True(Scenes.Find("Horn").activeInHierarchy);
        Transform car = MnArena.ins.myAvatar.transform;
        Transform end = Object.FindObjectOfType<CarDestroyer>().transform;
        var seen = new HashSet<TrafficCar>();
        for (int i = 0; i < 100; i++)
        {
            StandIn.Run(0.2f);
            seen.UnionWith(MnWorld.ins.GetComponentsInChildren<TrafficCar>());
        }

        Assert.True(UIGame.ins.speed.fill.fillAmount > 0.9f);
        Assert.Equal(car.position.z, end.position.z, 0.5f);
        Assert.Equal(car.position.z, Object.FindObjectOfType<TrafficSpawner>().transform.position.z, 0.5f);
        // A destroyed Unity object compares false, so at least one sampled car has been removed.
        // The survivors all lie no more than 32 behind the CarDestroyer.
        Assert.Contains(seen, c => !c);
        Assert.All(seen.Where(c => c), c => Assert.True(c.transform.position.z > end.position.z - 32f));
    }
}
