using UnityEngine;

/// <summary>
/// A car's sounds in fixed slots; EffectsAudio says which slot is which.
/// </summary>
public class AudioSources : MonoBehaviour
{
    public AudioSourceX[] audioSources;
}
