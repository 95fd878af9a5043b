/*
 * Exposes the component's Awake, OnEnable, Start, OnDisable and OnDestroy messages as UnityEvents,
 * plus onCall, fired by the public OnCall. Unity sends OnEnable and OnDisable on each toggle, so
 * those two events can fire many times.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventSingle : MonoBehaviour
{
    public UnityEvent onAwake;
    public UnityEvent onEnable;
    public UnityEvent onStart;
    public UnityEvent onDisable;
    public UnityEvent onDestroy;
    public UnityEvent onCall;

    void Awake()
    {
        onAwake.Invoke();
    }

    void OnEnable()
    {
        onEnable.Invoke();
    }

    void Start()
    {
        onStart.Invoke();
    }

    void OnDisable()
    {
        onDisable.Invoke();
    }

    void OnDestroy()
    {
        onDestroy.Invoke();
    }

    public void OnCall()
    {
        onCall.Invoke();
    }
}
