/*
 * Keeps a game time scale apart from Unity's Time.timeScale, which this code never changes.
 * Calculate refreshes the static deltas from Unity's clock times timeScale in every Update,
 * LateUpdate and FixedUpdate. SetPause switches timeScale between 0 and 1, shows the pause window
 * if asked, sets the mixer volumes and raises OnPause.
 */
using UnityEngine;

public class MnTime : Singleton<MnTime> {

    public static float timeScale = 1.0f;
    public static bool isPaused;
    public static float deltaTime;
    public static float fixedDeltaTime;
    public static float smoothDeltaTime;
    public static float unscaledDeltaTime;
    public static float unscaledFixedDeltaTime;
    public GameObject refPauseWindow;
    public static System.Action OnPause = () => { };
    void Update() {
        Calculate();
    }
    void LateUpdate() {
        Calculate();
    }
    void FixedUpdate() {
        Calculate();
    }
    void Calculate() {
        deltaTime = Time.deltaTime * timeScale;
        fixedDeltaTime = Time.fixedDeltaTime * timeScale;
        smoothDeltaTime = Time.smoothDeltaTime * timeScale;
        unscaledDeltaTime = Time.unscaledDeltaTime;
        // This holds the unscaled fixed step, not the unscaled frame delta.
        unscaledFixedDeltaTime = Time.fixedDeltaTime;
    }
    public static void SetPause(bool status, bool show = false) {
        // A call with the current state does nothing, so OnPause fires only on a change.
        if (isPaused == status)
            return;
        isPaused = status;

        // Hiding first means unpausing always closes the window.
        ins.refPauseWindow.SetActive(false);
        if (isPaused) {
            timeScale = 0.0f;
            ins.refPauseWindow.SetActive(show);
            MnMixer.SetMixer("music", 1.0f * MnPlayer.ins.playerSave.music);
        } else {
            timeScale = 1.0f;
            MnMixer.SetMixer("music", MnSceneAudio.ins.music * MnPlayer.ins.playerSave.music);
        }
        MnMixer.SetMixer("objects", timeScale * MnSceneAudio.ins.objects);
        OnPause();
    }
}
