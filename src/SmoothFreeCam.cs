/*
 * Keeps a camera distance behind the target along the camera's own eased rotation, and widens the
 * field of view with the target's measured speed.
 */
using UnityEngine;

public class SmoothFreeCam : MonoBehaviour
{
    public Transform target;

    Vector3 lastPos;
    float speed;

    public float distance = 5;
    public float rotDamp = 5;

    void Start()
    {
        lastPos = target.position;
    }

    void Update()
    {
        Rotation();

        Distance();

        Fov();
    }

    void Rotation()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, rotDamp * MnTime.unscaledDeltaTime);
    }

    void Distance()
    {
        transform.position = target.position;
        transform.position -= transform.forward * distance;
    }

    void Fov()
    {
        speed = (target.position - lastPos).magnitude / MnTime.unscaledDeltaTime;
        lastPos = target.position;

        speed *= 3.6f;

        // Lerp clamps its fraction, so the view runs from 60 to at most 80; a speed of 10 units
        // per second becomes 36 and gives 67.2.
        GetComponent<Camera>().fieldOfView = 60f + Mathf.Lerp(0f, 20f, speed / 100f);
    }
}
