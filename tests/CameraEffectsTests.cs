/*
 * Runs career races and checks how the far camera setting, the steering and the jump input move
 * the camera, lens, steering wheel and car body. It also checks that a night level is darker and
 * foggier than a day level and adds audio to the effects camera. The last test checks gear shifts
 * and exhaust puffs over full throttle, coasting and full throttle again. Each test reads the
 * state left by the steps above it in the same race.
 */
using UnityEngine;
using Xunit;

public class CameraEffectsTests : RaceTest
{
    [Fact]
    public void TheFarCameraChosenInSettingsFollowsTheCarAndTheBodyLeansWithIt()
    {
        Menu();
        Click("Settings");
        // The camera setting is changed before Career, so the race starts with the far camera
        // already chosen.
        SettingsWindow.ins.cam.value = "Far";
        Click("CloseSettings");
        Career("Level1");
        Transform cam = MnMainCam.ins.transform;
        BodyRefs body = Car.racingBody.bodyRefs;

        Pedals.SetGas(1f);
        MnInput.ins.SetHorizontal(0.5f);
        Transform lens = Camera.main.transform;
        StandIn.Run(1f);
        Assert.True(lens.localPosition.z < -0.3f);
        StandIn.Run(2f);
        Assert.Equal(4f, cam.position.y, 1);
        Assert.InRange(cam.position.z, Car.transform.position.z - 10f, Car.transform.position.z - 9f);
        // Unity reports euler angles in the range 0 to 360, so a pitch above 350 is a small
        // forward lean below zero.
        Assert.True(body.body.localEulerAngles.x > 350f);
        // 310 reads as -50 degrees of wheel turn for a horizontal input of 0.5.
        Assert.Equal(310f, body.steeringWh.transform.localEulerAngles.z, 0);
        Assert.Equal(0.5f, body.body.localEulerAngles.z, 1);

        MnInput.ins.SetHorizontal(0f);
        MnInput.ins.SetJump(1f);
        StandIn.Run(1f);
        // Full jump with the steering released pulls the lens forward past 0.2. The body's pitch
        // settles between 0.5 and 1 degree.
        Assert.True(lens.localPosition.z > 0.2f);
        Assert.True(body.backLights[1].activeSelf);
        Assert.InRange(body.body.localEulerAngles.x, 0.5f, 1f);
    }

    [Fact]
    public void ANightRaceIsDarkerAndFoggierThanADayRaceAndRainsOnTheCamera()
    {
        Menu();
        Career("Level1");
        Color day = RenderSettings.ambientLight;
        float fog = RenderSettings.fogDensity;
        // The day level has no AudioSource under the effects camera, and the night level has one.
        Assert.Null(MnEffectsCam.ins.GetComponentInChildren<AudioSource>());
        Click("PauseButton");
        Click("PauseHome");
        Assert.True(StandIn.RunUntil(() => !MnLoader.ins.enabled && MnGarage.ins, 10f));
        // Marking both levels unlocked lets Career open Level2 without first winning Level1.
        Player.levelSave.unlocked = new[] { true, true };
        Career("Level2");
        Assert.True(RenderSettings.ambientLight.r < day.r && RenderSettings.fogDensity > fog);
        Assert.NotNull(MnEffectsCam.ins.GetComponentInChildren<AudioSource>());
    }

    [Fact]
    public void GearsShiftUpToTheLastWithAnExhaustPuffEachAndDownWhileCoasting()
    {
        Menu();
        Career("Level1");
        RacingBody car = Car.racingBody;
        ParticleSystem puff = car.bodyRefs.builderExhaust[0].systems[0];
        int start = puff.emitted;

        Pedals.SetGas(1f);
        StandIn.Run(8f);
        Assert.Equal(car.gearInfos.Length - 1, car.curGear);
        // Climbing to the last gear emits exactly 20 puffs. Coasting adds none, and the second
        // climb adds another 20, giving start + 40.
        Assert.Equal(start + 20, puff.emitted);
        Assert.Equal("90", UIGame.ins.speed.label.text);

        Pedals.SetGas(0f);
        StandIn.Run(12f);
        // Twelve seconds of coasting shift down to gear 2, not to the first gear.
        Assert.Equal(2, car.curGear);
        Assert.Equal(start + 20, puff.emitted);

        Pedals.SetGas(1f);
        StandIn.Run(8f);
        Assert.Equal(car.gearInfos.Length - 1, car.curGear);
        Assert.Equal(start + 40, puff.emitted);
    }
}
