using UnityEngine;

public static class MyVector3
{
    /// <summary>
    /// Mathf.LerpAngle on each axis, so each turns the short way round.
    /// </summary>
    public static Vector3 LerpAngle(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(Mathf.LerpAngle(a.x, b.x, t), Mathf.LerpAngle(a.y, b.y, t), Mathf.LerpAngle(a.z, b.z, t));
    }
}
