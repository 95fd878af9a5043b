using UnityEngine;

/// <summary>
/// The menu's shared sounds.
/// </summary>
public class MnAudio : Singleton<MnAudio>
{
    public AudioSource button;
    public AudioSource cashLoop;
}
