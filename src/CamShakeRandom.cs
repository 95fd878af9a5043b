/*
 * While enabled, shakes its object's local position and rotation each frame by a fresh random
 * point in the unit sphere, with a strength that eases up toward 1. ShakeTime enables it for the
 * given unscaled seconds. Shake then disables it and zeroes the pose and strength, so the next
 * shake eases in again.
 */
using UnityEngine;
using System.Collections;

public class CamShakeRandom : MonoBehaviour
{
    public Vector3 posMult = Vector3.one;
    public Vector3 rotMult = Vector3.one;
    public float lerp = 0.5f;
    float curSpeed;
    Vector3 random;

    void Update()
    {
        curSpeed = Mathf.Lerp(curSpeed, 1, MnTime.unscaledDeltaTime * lerp);

        random = Random.insideUnitSphere;

        transform.localPosition = Vector3.Scale(posMult, random) * curSpeed;
        transform.localEulerAngles = Vector3.Scale(rotMult, random) * curSpeed;
    }

    public void ShakeTime(float value)
    {
        if (!gameObject.activeInHierarchy)
            return;

        StartCoroutine(Shake(value));
    }

    IEnumerator Shake(float value)
    {
        enabled = true;

        yield return StartCoroutine(CoroutineUtils.WaitForUnscaledSeconds(value));

        enabled = false;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        curSpeed = 0;

        yield return null;
    }
}
