using UnityEngine;
using Xunit;

public class InputTests : GameTest
{
    static InputCor Race()
    {
        Click("Play");
        Click("Career");
        Click("Level1");
        Click("StartRace");
        Assert.True(StandIn.RunUntil(() => MnArena.ins && MnArena.ins.isAction, 20f));
        return Object.FindObjectOfType<InputCor>();
    }

    [Fact]
    public void GyroTiltSteersPedalsDriveHornSoundsAndNitroBurns()
    {
        Menu();
        Click("Settings");
        SettingsWindow.ins.control.value = "Gyro";
        Click("CloseSettings");
        InputCor pedals = Race();
        OnlineAvatar car = MnArena.ins.myAvatar;
        AudioSource horn = car.racingBody.effectsAudio.audioSources.audioSources[2].source;

        pedals.SetGas(1f);
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        StandIn.Run(2f);
        Assert.True(int.Parse(UIGame.ins.speed.label.text) > 0);
        Assert.True(car.transform.position.x > 0.2f);

        Assert.False(horn.isPlaying);
        Click("Horn");
        Assert.True(horn.isPlaying);

        MnAssets.ins.tempCarSave.curNos = 1f;
        Click("Nos");
        StandIn.Run(1f);
        Assert.Equal(1f, car.racingBody.nos);
        Assert.True(MnAssets.ins.tempCarSave.curNos < 0.95f);
    }

    [Fact]
    public void PedalsHoldInButtonModeKeyboardModeOverwritesThem()
    {
        Menu();
        InputCor pedals = Race();
        Input.SetAxis("Vertical", 0.5f);
        Input.SetAxis("Jump", 1f);

        pedals.SetGas(1f);
        pedals.SetBrake(1f);
        StandIn.Frames(2);
        Assert.Equal(-1f, MnInput.ins.vertical);
        Assert.Equal(0f, MnInput.ins.jump);
        pedals.SetBrake(0f);
        StandIn.Frames(2);
        Assert.Equal(1f, MnInput.ins.vertical);

        SettingsWindow.ins.control.value = "Hardware";
        pedals.SetGas(1f);
        StandIn.Frames(2);
        Assert.Equal(0.5f, MnInput.ins.vertical);
        Assert.Equal(1f, MnInput.ins.jump);
        Assert.Equal(1f, MnArena.ins.myAvatar.racingBody.brake);
    }

    static UIAxisBinding Bind(string button)
    {
        GameObject go = Scenes.Find(button);
        go.SetActive(false);
        UIAxisBinding b = go.AddComponent<UIAxisBinding>();
        b.axisName = "Submit";
        go.SetActive(true);
        return b;
    }

    static void Press(string axis)
    {
        Input.SetAxis(axis, 1f);
        StandIn.Frame();
        Input.SetAxis(axis, 0f);
        StandIn.Frame();
    }

    [Fact]
    public void NewestBindingOfAnAxisTakesItUntilItCloses()
    {
        Boot();
        UIAxisBinding play = Bind("Play");
        UIAxisBinding accept = Bind("Accept");
        Assert.False(play.isFront);

        Press("Submit");
        Assert.False(MnPopup.ins.window.activeSelf);
        Assert.False(MnUiMain.ins.refModes.activeSelf);
        Assert.True(play.isFront);

        Press("Submit");
        Assert.True(MnUiMain.ins.refMode.activeInHierarchy);
    }
}
