/*
 * Mirrors the MnTime pause state into onPause or onUnpause. Awake subscribes to MnTime.OnPause,
 * Start fires once for the state at startup, and OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventOnPause : MonoBehaviour
{
    public UnityEvent onPause, onUnpause;

    void Start()
    {
        OnPause();
    }

    void OnPause()
    {
        if (MnTime.isPaused)
        {
            onPause.Invoke();
        }
        else
        {
            onUnpause.Invoke();
        }
    }

    void Awake()
    {
        MnTime.OnPause += OnPause;
    }

    void OnDestroy()
    {
        MnTime.OnPause -= OnPause;
    }
}
