/*
 * Drives a started career race through each control mode: gyro tilt, touch buttons, the on-screen
 * wheel and hardware axes. It also checks the horn, nitro, and the order of axis bindings on the
 * menu. Race walks the menu until the race is in action and returns the InputCor found in the
 * scene. Drag sets the touch position before each OnDrag. Press pulses an axis for one frame.
 */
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
        // This waits for isAction rather than isStarted, so steering input is taken as soon as the
        // race returns.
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
        // A tilt of 0.5 on x steers the car right past 0.2 within two seconds of gas.
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        StandIn.Run(2f);
        Assert.True(int.Parse(UIGame.ins.speed.label.text) > 0);
        Assert.True(car.transform.position.x > 0.2f);

        Assert.False(horn.isPlaying);
        Click("Horn");
        Assert.True(horn.isPlaying);

        // With a full tank, holding Nos sets nos to 1 and burns below 0.95 within a second. Two
        // frames after release, nos is 0.
        MnAssets.ins.tempCarSave.curNos = 1f;
        Touch("Nos", true);
        StandIn.Run(1f);
        Assert.Equal(1f, car.racingBody.nos);
        Assert.True(MnAssets.ins.tempCarSave.curNos < 0.95f);
        Touch("Nos", false);
        StandIn.Frames(2);
        Assert.Equal(0f, car.racingBody.nos);
    }

    static void Drag(GameObject wheel, Vector2 pos)
    {
        UICamera.currentTouch.pos = pos;
        UICamera.Notify(wheel, "OnDrag", null);
    }

    [Fact]
    public void PedalsAndSteerButtonsHoldInButtonModeKeyboardModeOverwritesThem()
    {
        Menu();
        Race();
        RacingBody car = MnArena.ins.myAvatar.racingBody;
        // These axes are set at the start, but in button mode the touch buttons decide the input
        // until the Hardware mode below.
        Input.SetAxis("Vertical", 0.5f);
        Input.SetAxis("Jump", 1f);

        Touch("Gas", true);
        Touch("Right", true);
        StandIn.Run(2f);
        float speed = car.velocity.z, x = car.transform.position.x;
        Assert.True(x > 0.2f);
        Touch("Right", false);
        Touch("Left", true);
        Touch("Brake", true);
        StandIn.Run(1f);
        // Brake held together with gas gives a vertical input of -1. After the brake is released,
        // vertical returns to 1 because gas is still held.
        Assert.Equal(-1f, MnInput.ins.vertical);
        Assert.True(car.velocity.z < speed - 0.5f);
        Assert.True(car.transform.position.x < x);
        Touch("Left", false);
        Touch("Brake", false);
        StandIn.Frames(2);
        Assert.Equal(0f, MnInput.ins.horizontal);
        Assert.Equal(1f, MnInput.ins.vertical);
        Assert.Equal(0f, car.brake);

        SettingsWindow.ins.control.value = "SteeringWheel";
        GameObject wheel = Scenes.Find("Wheel");
        // A camera one unit in front of the wheel gives the wheel's screen centre c, from which
        // the drag points are placed.
        UICamera.currentCamera = new GameObject("UICam").AddComponent<Camera>();
        UICamera.currentCamera.transform.position = wheel.transform.position - Vector3.forward;
        Vector3 c = UICamera.currentCamera.WorldToScreenPoint(wheel.transform.position);
        x = car.transform.position.x;
        UICamera.Notify(wheel, "OnPress", true);
        UICamera.Notify(wheel, "OnDragStart", null);
        // The three points sit at 135, 45 and -45 degrees around c, a 180 degree clockwise sweep
        // that reads as a horizontal input of 0.5.
        Drag(wheel, new Vector2(c.x - 50f, c.y + 50f));
        Drag(wheel, new Vector2(c.x + 50f, c.y + 50f));
        Drag(wheel, new Vector2(c.x + 50f, c.y - 50f));
        StandIn.Run(1f);
        Assert.Equal(0.5f, MnInput.ins.horizontal, 3);
        Assert.True(car.transform.position.x > x);
        UICamera.Notify(wheel, "OnPress", false);
        StandIn.Run(3f);
        // Three seconds after release, the wheel returns the horizontal input to 0.
        Assert.Equal(0f, MnInput.ins.horizontal);

        SettingsWindow.ins.control.value = "Hardware";
        // In Hardware mode the axes set earlier take over: vertical 0.5, jump 1 and full brake,
        // despite the Gas touch.
        Touch("Gas", true);
        StandIn.Frames(2);
        Assert.Equal(0.5f, MnInput.ins.vertical);
        Assert.Equal(1f, MnInput.ins.jump);
        Assert.Equal(1f, MnArena.ins.myAvatar.racingBody.brake);
    }

    static void Press(string axis)
    {
        // Setting the axis to 1 for one frame and then to 0 for the next acts as a press and
        // release.
        Input.SetAxis(axis, 1f);
        StandIn.Frame();
        Input.SetAxis(axis, 0f);
        StandIn.Frame();
    }

    [Fact]
    public void NewestBindingOfAnAxisTakesItUntilItClosesCancelGoesBack()
    {
        // Boot leaves the bonus popup open. The first Submit closes the popup and puts the Play
        // binding in front, and the second Submit opens the modes. Cancel goes back to the main
        // page.
        Boot();
        UIAxisBinding play = Scenes.Find("Play").GetComponent<UIAxisBinding>();
        Assert.False(play.isFront);

        Press("Submit");
        Assert.False(MnPopup.ins.window.activeSelf);
        Assert.False(MnUiMain.ins.refModes.activeSelf);
        Assert.True(play.isFront);

        Press("Submit");
        Assert.True(MnUiMain.ins.refMode.activeInHierarchy);
        Press("Cancel");
        Assert.True(MnUiMain.ins.refMain.activeSelf);
        Assert.False(MnUiMain.ins.refModes.activeSelf);
    }
}
