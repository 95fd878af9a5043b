/*
 * On every collision it sends a shake message and plays a hit sound. A hit on an object named
 * TrafficCar also plays a crash sound when forward speed exceeds 4 or that car is turned more than
 * 90 degrees. A client crash is reported only for the local avatar in a one-player game.
 */
using UnityEngine;

public class PlayerEffects : MonoBehaviour
{
    [HideInInspector]
    private RacingBody racingCar;
    [HideInInspector]
    public EffectsLight effectsLight;

    private OnlineAvatar onlineAvatar;

    public Collider[] sparkColliders;
    public GameObject[] sparks;

    void Awake()
    {
        racingCar = GetComponentInParent<RacingBody>();

        onlineAvatar = GetComponent<OnlineAvatar>();
    }

    public void Setup()
    {
        foreach(Collider sparkCollider in sparkColliders)
        {
            // Spark colliders are enabled only on the locally owned avatar.
            sparkCollider.enabled = onlineAvatar.isMine;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        Messenger<string>.Broadcast("Effect", "Shake");

        racingCar.effectsAudio.HitSound();
        Collider otherCollider = collision.contacts[collision.contacts.Length - 1].otherCollider;

        if (otherCollider.name == "TrafficCar")
        {
            // Yaw 180 gives DeltaAngle 180 and counts; yaw 270 gives -90, which does not exceed
            // 90.
            if (racingCar.velocity.z > 4f || Mathf.Abs(Mathf.DeltaAngle(0f, otherCollider.transform.eulerAngles.y))>90f)
            {
                racingCar.effectsAudio.CrashSound();

                if (onlineAvatar.isMine && Singleton<MnPhoton>.ins.maxPlayers == 1)
                {
                    MnDebug.Log("Crash");
                    Singleton<MnClient>.ins.ClientCrash();
                }
            }
        }
    }
}
