/*
 * Fires delayedCall delayTime seconds after each Call. It waits either in unscaled time through
 * CoroutineUtils or with WaitForSeconds, which follows Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class EventDelay : MonoBehaviour
{
    public bool isUnscaled = true;
    public float delayTime = 1;
    public UnityEvent delayedCall;

    /// <summary>
    /// Each call starts its own coroutine, so two calls a moment apart fire the event twice.
    /// </summary>
    public void Call()
    {
        if (isUnscaled)
        {
            StartCoroutine(UnscaledDelay());
        }
        else
        {
            StartCoroutine(ScaledDelay());
        }
    }

    IEnumerator UnscaledDelay()
    {
        yield return StartCoroutine(CoroutineUtils.WaitForUnscaledSeconds(delayTime));
        delayedCall.Invoke();
        yield return null;
    }

    IEnumerator ScaledDelay()
    {
        yield return new WaitForSeconds(delayTime);
        delayedCall.Invoke();
        yield return null;
    }
}
