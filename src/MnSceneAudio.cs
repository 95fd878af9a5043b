using UnityEngine;

/// <summary>
/// This scene's music and objects volumes, scaled by the player's sound settings.
/// </summary>
public class MnSceneAudio : Singleton<MnSceneAudio>
{
    public float music = 1f;
    public float objects = 1f;

    void Start()
    {
        SetNow();
    }

    public void SetNow()
    {
        MnMixer.SetMixer("music", music * Singleton<MnPlayer>.ins.playerSave.music);
        MnMixer.SetMixer("effects", Singleton<MnPlayer>.ins.playerSave.effects);
        MnMixer.SetMixer("objects", MnTime.timeScale * objects);
    }
}
