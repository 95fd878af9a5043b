/*
 * Sends "OnCall" to any object named exactly "TrafficCar" that enters this trigger while facing
 * more than 90 degrees away from world forward.
 */
using UnityEngine;

public class WarningTrigger : MonoBehaviour {
    void OnTriggerEnter (Collider other)
    {
        if (other.name == "TrafficCar")
        {
            // DeltaAngle gives a signed angle from -180 to 180. A yaw of 200 becomes -160, which
            // passes; a yaw of 45 does not.
            if (Mathf.Abs(Mathf.DeltaAngle(0f, other.transform.eulerAngles.y)) > 90f)
            {
                other.gameObject.SendMessage("OnCall");
            }
        }
    }
}
