/*
 * Broadcasts a shake effect message on every collision and does nothing else.
 */
using UnityEngine;

public class PlayerEffectsMain : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        Messenger<string>.Broadcast("Effect", "Shake");
    }
}
