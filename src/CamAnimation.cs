/*
 * Loops a camera through the points array. Each leg blends from the camera's pose when the leg
 * began to the next point, driven by a 0-to-1 timer that runs at speed times that point's speed.
 */
using UnityEngine;

public class CamAnimation : MonoBehaviour
{
    public Transform cam;
    public TweenPoint[] points;

    public float speed = 1, minDistance = 0.2f;

    Transform lastTarget, target;
    int targetOrder = -1;
    float curSpeed, timer;

    void Awake()
    {
        if (!lastTarget)
        {
            lastTarget = new GameObject().transform;
        }
    }

    void Start()
    {
        // Aiming at the camera itself gives distance 0 on the first SetTarget, so the first leg,
        // to points[0], starts at once.
        target = cam;
    }

    void Update()
    {
        timer += curSpeed * MnTime.smoothDeltaTime;
        timer = Mathf.Clamp01(timer);

        SetTarget();

        Helper.LerpBetween(cam, lastTarget, target, timer);
    }

    void SetTarget()
    {
        if (Vector3.Distance(cam.position, target.position) < minDistance)
        {
            targetOrder++;
            targetOrder %= points.Length;

            lastTarget.position = cam.position;
            lastTarget.rotation = cam.rotation;

            target = points[targetOrder].transform;

            curSpeed = speed * points[targetOrder].speed;

            timer = 0;
        }
    }
}
