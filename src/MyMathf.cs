using UnityEngine;

public static class MyMathf
{
    /// <summary>
    /// Maps value from inMin..inMax onto outMin..outMax, clamped to the ends. Either range may run
    /// backwards; an empty input range gives outMin.
    /// </summary>
    public static float Normalize(float outMin, float outMax, float inMin, float inMax, float value)
    {
        if (inMax == inMin)
            return outMin;
        float t = Mathf.Clamp01((value - inMin) / (inMax - inMin));
        return outMin + (outMax - outMin) * t;
    }

    /// <summary>
    /// Takes an angle in degrees to -180..180, then clamps it; 350 with -20..20 gives -10.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        angle %= 360f;
        if (angle > 180f)
            angle -= 360f;
        else if (angle < -180f)
            angle += 360f;
        return Mathf.Clamp(angle, min, max);
    }
}
