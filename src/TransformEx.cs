using UnityEngine;

/// <summary>
/// Measures the world acceleration of its transform from the change of velocity each frame.
/// </summary>
public class TransformEx : MonoBehaviour
{
    public Vector3 acceleration;

    Vector3 lastPosition;
    Vector3 velocity;

    void Start()
    {
        lastPosition = transform.position;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        if (dt <= 0f)
            return;

        Vector3 newVelocity = (transform.position - lastPosition) / dt;
        acceleration = (newVelocity - velocity) / dt;
        velocity = newVelocity;
        lastPosition = transform.position;
    }
}
