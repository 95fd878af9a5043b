using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Sets the volumes of the mixer's groups: "music", "effects" and "objects".
/// </summary>
public class MnMixer : Singleton<MnMixer>
{
    public AudioMixer mixer;

    /// <summary>
    /// value is a linear volume, 0 to 1; the mixer takes decibels, -80 for silence.
    /// </summary>
    public static void SetMixer(string name, float value)
    {
        ins.mixer.SetFloat(name, value > 0.0001f ? (float)(20.0 * System.Math.Log10(value)) : -80f);
    }
}
