/*
 * Drives races to check traffic, collisions and the continue offer. RaceTest finds the input and
 * the player's avatar, and clicks through the menus, then waits up to 20 s for the race to start.
 * TrafficTests crash the car to reach the continue panel and steer it against edges and barriers.
 * They also place or move traffic cars by hand to check their lights, braking and lanes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A race started through the menus (every test runs on a fixed seed, so the traffic comes the same way).</summary>
public abstract class RaceTest : GameTest
{
    protected static InputCor Pedals { get { return Object.FindObjectOfType<InputCor>(); } }

    protected static OnlineAvatar Car { get { return MnArena.ins.myAvatar; } }

    protected static void Started()
    {
        // MnArena.ins is checked first, so isStarted is read only once an arena exists.
        Assert.True(StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isStarted, 20f));
    }

    protected static void Career(string level)
    {
        Click("Play");
        Click("Career");
        Click(level);
        Click("StartRace");
        Started();
    }

    protected static void Endless()
    {
        Click("Play");
        Click("Endless");
        Click("Highway");
        Click("Day");
        Started();
    }
}

public class TrafficTests : RaceTest
{
    static MnUiScore Score { get { return MnUiScore.ins; } }

    // Held against the right edge, the car catches a slower car in the outer lane.
    static void CrashIntoTrafficAtTheRightEdge()
    {
        Pedals.SetGas(1f);
        Touch("Right", true);
        Assert.True(StandIn.RunUntil(() => Score.refContinuePanel.activeSelf, 40f));
        Assert.True(MnTime.isPaused);
        Assert.Equal(4.2f, Car.transform.position.x, 3);
    }

    [Fact]
    public void CrashOffersAContinueForGoldTheCarDrivesOnAndASecondCrashLoses()
    {
        Menu();
        Player.playerSave.gold = 1;
        Endless();
        CrashIntoTrafficAtTheRightEdge();
        Vector3 car = Car.transform.position;
        StandIn.Run(2f);
        // While paused, the car does not move at all in 2 s, and the continue timer has dropped to
        // 8.
        Assert.Equal(car, Car.transform.position);
        Assert.Equal("8", Score.continueTimerLb.text);

        Click("ContinueYes");
        Assert.Equal(0, Player.playerSave.gold);
        Assert.False(Score.refContinuePanel.activeSelf);
        Assert.False(MnTime.isPaused);
        // The car drops behind the car it hit and the one beside it, and steers toward the mid barrier, where an oncoming car passes close.
        Touch("Right", false);
        Touch("Brake", true);
        Touch("Left", true);
        Assert.True(StandIn.RunUntil(() => Car.transform.position.x <= 0f, 20f));
        Touch("Brake", false);
        Touch("Left", false);
        // Here the near miss is counted: the label reaches 1 within 8 s.
        Assert.True(StandIn.RunUntil(() => MnUiControl.ins.nearMissLabel.text == "1", 8f));

        Assert.True(StandIn.RunUntil(() => MnArena.ins.isFinished, 30f));
        // The second crash ends the race without offering another continue.
        Assert.False(Score.refContinuePanel.activeSelf);
        Assert.True(StandIn.RunUntil(() => Score.refAlphaButtons.activeSelf, 10f));
        // The score screen's overtake count equals the near misses counted during the race.
        Assert.Equal(MnUiControl.ins.nearMissLabel.text, Score.overtakesLb.text);
    }

    [Fact]
    public void WithoutGoldTheContinueIsRefusedAndItsTimerEndsTheRaceAsALoss()
    {
        Menu();
        Endless();
        CrashIntoTrafficAtTheRightEdge();

        Click("ContinueYes");
        // The refusal opens the gold popup while the continue panel stays up.
        Assert.Equal(Localization.Get("YouDontHaveEnoughGold"), MnUiMain.ins.popUpLabel.text);
        Assert.True(MnUiMain.ins.refPopupGold.activeInHierarchy);
        Assert.True(Score.refContinuePanel.activeSelf);
        StandIn.Run(9.5f);
        Assert.False(MnArena.ins.isFinished);

        // The race ends between 9.5 s and 10.1 s after ContinueYes, so the continue timer keeps
        // running while the gold popup is open.
        StandIn.Run(0.6f);
        Assert.True(MnArena.ins.isFinished);
        Assert.False(Score.refContinuePanel.activeSelf);
        Assert.True(Score.refScorePanel.activeSelf);
    }

    [Fact]
    public void RefusingTheContinueEndsTheRaceAsALossAtOnce()
    {
        Menu();
        Endless();
        CrashIntoTrafficAtTheRightEdge();

        Click("ContinueNo");
        // No waiting is needed: the race has ended by the time the click returns.
        Assert.True(MnArena.ins.isFinished);
        Assert.False(Score.refContinuePanel.activeSelf);
        Assert.True(Score.refScorePanel.activeSelf);
    }

    static bool Ahead(Transform car, Vector3 other)
    {
        // The offset is turned into the car's local frame, so forward means the car's own facing.
        // With the car at the origin facing +z, a car at (1, 0, 5) is ahead and one at (0, 0, 9)
        // is not. For a car turned 180 degrees, both signs flip.
        Vector3 d = car.InverseTransformDirection(other - car.position);
        return Mathf.Abs(d.x) < 1.6f && d.z > 0f && d.z < 8.5f;
    }

    [Fact]
    public void WithoutOncomingLanesTheCarCrossesToTheLeftEdgeWhichStopsItAndSparksUntilItSteersAway()
    {
        Menu();
        Career("Level1");
        Assert.False(MnRound.isReverse);
        // Held for 20 s, the car stops at the edge's inner face at -8, less half the car's width.
        Touch("Gas", true);
        Touch("Left", true);
        for (int i = 0; i < 1000; i++)
        {
            StandIn.Frame();
            // Each of the 1000 frames checks that the car never goes past -7.2 on its way to the
            // edge.
            Assert.True(Car.transform.position.x >= -7.2f, "x " + Car.transform.position.x);
        }
        Assert.Equal(-7.2f, Car.transform.position.x, 3);
        GameObject[] sparks = Car.playerEffects.sparks;
        Assert.True(sparks[0].activeSelf);
        // Only sparks[0] lights while the car presses against the left edge; sparks[1] stays off.
        Assert.False(sparks[1].activeSelf);
        Touch("Left", false);
        Touch("Right", true);
        Assert.True(StandIn.RunUntil(() => !sparks[0].activeSelf, 5f));
    }

    [Fact]
    public void WithOncomingLanesTheCarCrossesTheMidBarrierAndAnOncomingCarFlashesItsLightsThenItsHitAtLowSpeedIsACrash()
    {
        Menu();
        Endless();
        Assert.True(MnRound.isReverse);
        Touch("Gas", true);
        Touch("Left", true);
        // The mid barrier neither stops the car nor sparks on its way to the oncoming lane at -3.
        Assert.True(StandIn.RunUntil(() => Car.playerEffects.sparks[0].activeSelf || Car.transform.position.x <= -3f, 10f));
        // Sparks are still off, so the wait ended because the car reached -3 without touching the
        // barrier.
        Assert.False(Car.playerEffects.sparks[0].activeSelf);
        Touch("Left", false);
        Touch("Gas", false);
        Touch("Brake", true);
        var flashed = new HashSet<TrafficCar>();
        Assert.True(StandIn.RunUntil(() =>
        {
            // Every frame, each traffic car with its front light off is kept, since a flash shows
            // as that light switching off.
            flashed.UnionWith(MnWorld.ins.GetComponentsInChildren<TrafficCar>().Where(c => !c.frontLight.activeSelf));
            return Score.refContinuePanel.activeSelf;
        }, 30f));
        // One flashed car faced the other way, with yaw near 180, and drove in the -3 lane. The c
        // && part skips cars destroyed in the meantime.
        Assert.Contains(flashed, c => c && Mathf.Abs(c.transform.eulerAngles.y - 180f) < 1f && Mathf.Abs(c.transform.position.x + 3f) < 0.1f);
        // Forward speed was under 4 at the crash, so even a slow hit with an oncoming car brings
        // up the continue panel.
        Assert.True(Car.racingBody.velocity.z < 4f);
    }

    static TrafficCar[] Traffic(int count)
    {
        // Waits up to 20 s for at least count cars; the returned array can hold more than count.
        Assert.True(StandIn.RunUntil(() => MnWorld.ins.GetComponentsInChildren<TrafficCar>().Length >= count, 20f));
        return MnWorld.ins.GetComponentsInChildren<TrafficCar>();
    }

    [Fact]
    public void ASameWayCarTurnedSlightlyLeftIsNotWarnedAndItsHitAtLowSpeedIsNoCrash()
    {
        Menu();
        Career("Level1");
        // Parked 6 ahead of the car, turned 5 degrees left.
        TrafficCar other = Traffic(1)[0];
        other.enabled = false;
        other.rigid.velocity = Vector3.zero;
        other.transform.rotation = Quaternion.Euler(0f, -5f, 0f);
        other.transform.position = Car.transform.position + new Vector3(0f, 0f, 6f);
        StandIn.Frame();
        // A frame later its front light is still on, so it gave no warning.
        Assert.True(other.frontLight.activeSelf);
        Pedals.SetGas(1f);
        Assert.True(StandIn.RunUntil(() => other.transform.position.z - Car.transform.position.z < 3.5f, 5f));
        // The car closes to under 3.5 while moving under 4 forward, and the touch brings up no
        // continue panel.
        Assert.True(Car.racingBody.velocity.z < 4f);
        Assert.False(Score.refContinuePanel.activeSelf);
    }

    [Fact]
    public void TrafficSlowsBehindACarAndRegainsItsSpeedOnceThePathClears()
    {
        Menu();
        Career("Level1");
        TrafficCar[] cars = Traffic(2);
        StandIn.Run(2f);
        float cruise = cars[0].rigid.velocity.z;
        cars[1].transform.position = cars[0].transform.position + new Vector3(0f, 0f, 3f);
        StandIn.Run(1f);
        Assert.True(cars[0].brakeLight.activeSelf);
        // With another car 3 ahead on the same x, cars[0] must light its brakes and lose at least
        // 0.3 of speed within 1 s.
        Assert.True(cars[0].rigid.velocity.z < cruise - 0.3f);
        cars[1].transform.position += new Vector3(0f, 0f, 30f);
        StandIn.Run(5f);
        // Once the blocker is moved 30 further on, cars[0] is free again and, 5 s later, matches
        // its cruise speed to one decimal place.
        Assert.Equal(cruise, cars[0].rigid.velocity.z, 1);
    }

    [Fact]
    public void TheRoadIsLaidAheadOfTheCarAsItDrives()
    {
        Menu();
        Endless();
        Assert.True(MnRound.isReverse);
        Pedals.SetGas(1f);
        // The car passes through the (slower) traffic, as after a continue.
        Car.GetComponent<GhostEffect>().SetGhostTime(90f);
        for (int i = 0; i < 16; i++)
        {
            // Every frame the car has road under it.
            Assert.False(StandIn.RunUntil(() => !MnRoad.ins.pool.Any(r => r.activeSelf && r.transform.localPosition.z <= Car.transform.localPosition.z && Car.transform.localPosition.z < r.transform.localPosition.z + 50f), 5f));
            float z = Car.transform.localPosition.z;
            // A piece must already be laid more than 100 ahead of the car.
            Assert.Contains(MnRoad.ins.pool, r => r.activeSelf && r.transform.localPosition.z > z + 100f);
            // Traffic ahead keeps to its lanes on its side of the barrier, and brakes only behind another car.
            TrafficCar[] cars = MnWorld.ins.GetComponentsInChildren<TrafficCar>();
            foreach (TrafficCar c in cars.Where(c => c.transform.position.z > Car.transform.position.z))
                Assert.InRange(c.transform.position.x, c.transform.eulerAngles.y > 90f ? -6f : 0f, c.transform.eulerAngles.y > 90f ? -3f : 3f);
            // A car showing brake lights must have another car Ahead of it.
            Assert.All(cars.Where(c => c.brakeLight.activeSelf), c => Assert.Contains(cars, o => o != c && Ahead(c.transform, o.transform.position)));
        }
        // After 80 s the car has gone past z 300, and the endless race is still running.
        Assert.True(Car.transform.localPosition.z > 300f);
        Assert.False(MnArena.ins.isFinished);
    }
}
