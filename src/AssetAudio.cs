using UnityEngine;

/// <summary>
/// A clip with its base pitch, for AudioSourceX.
/// </summary>
public class AssetAudio : ScriptableObject
{
    public AudioClip clip;
    public float pitch = 1f;
}
