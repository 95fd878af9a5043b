/*
 * A chase camera for a Rigidbody target. While the body is not kinematic, the camera faces along
 * or against the target's heading depending on which way it moves, eases its pitch and yaw toward
 * that, sits distance behind, and widens its field of view with speed. A kinematic target, or one
 * slower than minSpeed along its forward axis, keeps the camera's current rotation and is only
 * re-placed distance in front of it.
 */
using UnityEngine;

public class FollowerCam : MonoBehaviour
{
    public Transform target;

    public float distance = 10.0f;
    public float height = 3.0f;

    public float rotationDamping = 1.5f;
    public float heightDamping = 1.5f;

    public float zoomRatio= 0.2f;
    public float DefaultFOV = 60f;
    public float minSpeed = 3f;

    private Vector3 rotationVector;

    void Awake()
    {
        // Unparenting makes the camera's pose depend only on the code below, not on any parent's
        // movement.
        transform.parent = null;
    }

    void Start()
    {
    }

    void Update()
    {
        if (target.GetComponent<Rigidbody>().isKinematic == false)
        {
            FollowTarget();
        }
        else
        {
            Recenter();
        }
    }

    void UpdateFOV()
    {
        float speed = target.GetComponent<Rigidbody>().velocity.magnitude;
        // With DefaultFOV 60 and zoomRatio 0.2, a speed of 20 gives a field of view of 64.
        GetComponent<Camera>().fieldOfView = DefaultFOV + speed * zoomRatio;
    }

    void FollowTarget()
    {
        UpdateFOV();

        Vector3 localVelocity = target.InverseTransformDirection(target.GetComponent<Rigidbody>().velocity);
        // Speeds between -minSpeed and minSpeed leave the last chosen yaw in place, so small
        // jitters do not flip the camera.
        if (localVelocity.z > minSpeed)
        {
            rotationVector.y = target.eulerAngles.y;
        }
        else if (localVelocity.z < -minSpeed)
        {
            rotationVector.y = target.eulerAngles.y + 180;
        }

        if (Mathf.Abs(localVelocity.z) > minSpeed)
        {
            float wantedHeight = target.eulerAngles.x + height;

            float currentHeight = transform.eulerAngles.x;
            currentHeight = Mathf.LerpAngle(currentHeight, wantedHeight, heightDamping * MnTime.unscaledDeltaTime);

            float wantedRotationAngle = rotationVector.y;
            float currentRotationAngle = transform.eulerAngles.y;

            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * MnTime.unscaledDeltaTime);

            Quaternion currentRotation = Quaternion.Euler(currentHeight, currentRotationAngle, 0);
            transform.rotation = currentRotation;

            transform.position = target.position;
            transform.position -= currentRotation * Vector3.forward * distance;
        }
        else
        {
            Recenter();
        }
    }

    void Recenter()
    {
        transform.position = target.position;
        transform.position -= transform.rotation * Vector3.forward * distance;
    }
}
