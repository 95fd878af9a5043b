using UnityEngine;

/// <summary>
/// Keeps its start local pose, so Position and Rotation place it as offsets from that pose.
/// </summary>
public class DefaultTransform : MonoBehaviour
{
    Vector3 startPosition;
    Quaternion startRotation;

    void Awake()
    {
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
    }

    public void Position(Vector3 offset)
    {
        transform.localPosition = startPosition + offset;
    }

    public void Rotation(Vector3 euler)
    {
        transform.localRotation = startRotation * Quaternion.Euler(euler);
    }
}
