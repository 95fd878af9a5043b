/*
 * A component whose public OnCall method fires the onCall UnityEvent set up in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventCall : MonoBehaviour
{
    public UnityEvent onCall;

    public void OnCall()
    {
        onCall.Invoke();
    }
}
