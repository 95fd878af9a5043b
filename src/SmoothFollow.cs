/*
 * Follows the target from behind. Each frame the yaw and height ease toward the target's yaw and
 * its height plus height. The camera is then set distance behind along the eased yaw, at the eased
 * height, and looks at the target plus offset.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    void Update()
    {
        if (target)
        {
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            float wantedRotationAngle = target.transform.eulerAngles.y;
            float wantedHeight = target.transform.position.y + height;

            // With rotationDamping 3 and a 0.02 s frame, the fraction is 0.06, closing 6% of the
            // remaining angle.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * MnTime.unscaledDeltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * MnTime.unscaledDeltaTime);

            transform.eulerAngles = new Vector3(0, currentRotationAngle, 0);
            transform.position = target.transform.position;
            transform.position -= transform.forward * distance;

            Vector3 fixedPos = transform.position;
            fixedPos.y = currentHeight;
            transform.position = fixedPos;

            transform.LookAt(target.position + offset);
        }
    }

    public void SetDistance(float value)
    {
        distance = value;
    }
}
