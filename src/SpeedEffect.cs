/*
 * Nudges a transform by smoothed acceleration: the z offset is clamped to zRange, the x offset to
 * plus or minus xRange, and the yaw follows x, all passed to transDef. The component is disabled
 * while MnTime reports a pause.
 */
using UnityEngine;

public class SpeedEffect : MonoBehaviour
{
    public TransformEx transEx;
    public DefaultTransform transDef;
    public float lerpMult = 0.1f, xRange = 0.03f;
    public Vector3 speedMultiplier, acc;
    public Vector2 zRange;
    public Vector3 positionOffset;
    Vector3 positionEffect, rotationEffect;

    void Start()
    {
        OnPause();
    }

    void Update()
    {
        // Acceleration
        acc = Vector3.Lerp(acc, transEx.acceleration, MnTime.deltaTime * lerpMult);
        positionEffect.z = Mathf.Clamp(acc.z * speedMultiplier.z, zRange.x, zRange.y);
        positionEffect.x = Mathf.Clamp(acc.x * speedMultiplier.x, -xRange, xRange);
        transDef.Position(positionEffect + positionOffset);

        // Rotation
        rotationEffect.y = positionEffect.x * 50;
        transDef.Rotation(rotationEffect);
    }

    void OnPause()
    {
        enabled = !MnTime.isPaused;
    }

    void Awake()
    {
        MnTime.OnPause += OnPause;
    }

    void OnDestroy()
    {
        MnTime.OnPause -= OnPause;
    }
}
