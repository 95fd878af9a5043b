/*
 * Fires or toggles all of systems at once: OneShot emits burst particles from each one, and
 * Emission switches their continuous emission.
 */
using UnityEngine;

/// <summary>
/// Drives the exhaust's particle systems.
/// </summary>
public class BuilderExhaust : MonoBehaviour
{
    public ParticleSystem[] systems;
    public int burst = 10;

    public void OneShot()
    {
        foreach (ParticleSystem system in systems)
            system.Emit(burst);
    }

    public void Emission(bool value)
    {
        foreach (ParticleSystem system in systems)
            system.enableEmission = value;
    }
}
