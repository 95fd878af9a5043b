/*
 * Changes settings through the settings window and checks that each takes effect at once and comes
 * back after StandIn.Reset and Menu. W shortens the window's static instance. The quality test
 * checks two cases: a level above MnQuality.autoLevel must be confirmed in a popup, while a lower
 * one applies straight away. The last test clears all saves through the Reset button.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    static SettingsWindow W { get { return SettingsWindow.ins; } }

    [Fact]
    public void SettingsChangeSoundCameraControlLayoutLanguageAndFlagAndSurviveARestart()
    {
        Menu();
        Click("Settings");
        Assert.True(MnUiMain.ins.refSettings.activeSelf);
        Click("Flags");
        Assert.Equal("United States", W.flag.text);
        // The button is found by its id "ESP", which is what the save stores, while the label
        // shows the country name.
        FlagButton spain = System.Array.Find(FlagGrid.ins.GetComponentsInChildren<FlagButton>(), f => f.id == "ESP");
        UICamera.Notify(spain.gameObject, "OnClick", null);
        Assert.Equal("Spain", W.flag.text);
        Click("Close");

        Click("Music");
        float db;
        Assert.True(MnMixer.ins.mixer.GetFloat("music", out db));
        // Muting sets the mixer's music parameter to -80 dB, and the toggle's false_ object
        // becomes visible.
        Assert.Equal(-80f, db);
        Assert.True(W.music.false_[0].activeSelf);
        W.cam.value = "Far";
        W.control.value = "Gyro";
        W.layout.value = "Left";
        W.language.value = "Spanish";
        Assert.Equal(InputType.gyro, MnInput.ins.inputType);
        // The language change retranslates at once, so the Flags key now reads in Spanish.
        Assert.Equal("Banderas", Localization.Get("Flags"));
        Click("CloseSettings");
        Assert.False(MnUiMain.ins.refSettings.activeSelf);
        Assert.Empty(StandIn.errors);

        StandIn.Reset();
        Menu();
        PlayerSave save = Player.playerSave;
        // Muted music is saved as 0f; the reset test shows it returning to 1f.
        Assert.Equal(new object[] { 0f, "Far", "Gyro", "Left", "ESP" }, new object[] { save.music, save.cam, save.control, save.layout, save.flag });
        Assert.True(W.music.false_[0].activeSelf);
        Assert.Equal("Far", W.cam.value);
        Assert.Equal(InputType.gyro, MnInput.ins.inputType);
        Click("Settings");
        Click("Flags");
        Assert.Equal("Spain", W.flag.text);
        Assert.Equal("Spanish", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void RaisingQualityAboveTheDeviceAsksFirstAndLoweringAppliesAtOnce()
    {
        Menu();
        Assert.Equal(MnQuality.ins.autoLevel, QualitySettings.GetQualityLevel());
        // With autoLevel forced to 0, Medium counts as above the device, so the popup must appear.
        MnQuality.ins.autoLevel = 0;
        Click("Settings");
        W.quality.value = "Medium";
        Assert.True(MnPopup.ins.window.activeSelf);
        Assert.Equal(Localization.Get("YouMayLosePerformace"), MnPopup.ins.infoLabel.text);
        Click("Cancel");
        Assert.Equal("Low", W.quality.value);
        Assert.Equal("Low", MnPlayer.Read<PlayerSave>("player").quality);

        W.quality.value = "High";
        Click("Accept");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal("High", MnPlayer.Read<PlayerSave>("player").quality);

        W.quality.value = "Low";
        Assert.False(MnPopup.ins.window.activeSelf);
        // Lowering skips the popup and both applies and saves Low in the same step.
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal("Low", MnPlayer.Read<PlayerSave>("player").quality);

        StandIn.Reset();
        Menu();
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ResetAsksThenClearsTheSavesAndStartsAnew()
    {
        Menu();
        Click("Settings");
        Click("Music");
        Click("Reset");
        Assert.Equal(Localization.Get("AllSaveFilesWillRemoved"), MnPopup.ins.infoLabel.text);
        Click("Cancel");
        Assert.Equal(0f, MnPlayer.Read<PlayerSave>("player").music);

        Click("Reset");
        Click("Accept");
        // Within 10 s of Accept the garage is back with the daily bonus popup, as on a first
        // start.
        Assert.True(StandIn.RunUntil(() => MnGarage.ins && MnPopup.ins.window.activeSelf, 10f));
        Assert.Equal(Localization.Get("DailyBonus"), MnPopup.ins.headerLabel.text);
        Assert.Equal(1f, Player.playerSave.music);
        Assert.True(W.music.true_[0].activeSelf);
    }
}
