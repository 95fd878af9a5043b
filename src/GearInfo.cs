using UnityEngine;

/// <summary>
/// Serializable so Unity saves these public fields and shows them in the Inspector.
/// </summary>
[System.Serializable]
public class GearInfo
{
    /// <summary>
    /// Minimum speed of the current gear
    /// </summary>
    public float minSpeed;

    /// <summary>
    /// Maximum speed of the current gear
    /// </summary>
    public float maxSpeed;

    /// <summary>
    /// Acceleration of the current gear.
    /// </summary>
    public float acceleration;
}
