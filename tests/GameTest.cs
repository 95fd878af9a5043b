using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew on empty saves and a fixed random seed, through the start's own
/// scene builders, and plays it as the host does: clicks, input and frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Directory.Delete(Application.persistentDataPath, true);
        File.Delete(data + ".prefs");
        StandIn.Reset();
        ServicesStandIn.Reset();
        PhotonStandIn.Reset();
        MnTime.isPaused = false;
        MnTime.timeScale = 1f;
        Localization.language = "English";
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    /// <summary>Boots to the main menu; the first start's daily bonus popup is left open.</summary>
    protected void Boot()
    {
        SceneManager.LoadScene(0);
        Assert.True(StandIn.RunUntil(() => Scenes.Find("Play") && MnGarage.ins, 10f));
        StandIn.Run(1.5f);
    }

    /// <summary>Boots and closes the daily bonus popup.</summary>
    protected void Menu()
    {
        Boot();
        if (MnPopup.ins.window.activeSelf)
            Click("Accept");
    }

    protected static void Click(string button)
    {
        UICamera.Notify(Scenes.Find(button), "OnClick", null);
        StandIn.Frame();
    }

    // A touch on a held button, as the engine delivers it to EventMouse.
    protected static void Touch(string button, bool down)
    {
        Scenes.Find(button).SendMessage(down ? "OnMouseDown" : "OnMouseUp");
    }

    protected static MnPlayer Player { get { return MnPlayer.ins; } }

    public virtual void Dispose()
    {
        Assert.Empty(StandIn.errors);
    }
}
