/*
 * Transform extension helpers for blending poses and resetting local transforms.
 */
using UnityEngine;

public static class Helper
{
    /// <summary>
    /// Moves t1 a fraction t of the way from its own current pose, so calling it each frame with a
    /// small t eases it toward t2.
    /// </summary>
    public static void LerpTransform(this Transform t1, Transform t2, float t)
    {
        t1.position = Vector3.Lerp(t1.position, t2.position, t);
        t1.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, t);
    }

    /// <summary>
    /// Places t0 absolutely between t1 and t2: t of 0 gives t1's pose, 0.5 the midpoint and 1 t2's
    /// pose.
    /// </summary>
    public static void LerpBetween(this Transform t0, Transform t1 , Transform t2, float t)
    {
        t0.position = Vector3.Lerp(t1.position, t2.position, t);
        t0.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, t);
    }

    /// <summary>
    /// Zero local position and rotation, unit scale.
    /// </summary>
    public static void Reset(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public static Vector3 WorldPos(this Transform t)
    {
        return t.position;
    }
}
