/*
 * Fires onCall when a Messenger<string, bool> message under eventType carries a sub-type equal to
 * subType; the bool payload is ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventMsn : MsnBase
{
    public UnityEvent onCall;

    void Listener(string _subType, bool data)
    {
        if (_subType == subType)
        {
            onCall.Invoke();
        }
    }

    override protected void Register(bool value)
    {
        if (value)
        {
            Messenger<string, bool>.AddListener(eventType, Listener);
        }
        else
        {
            Messenger<string, bool>.RemoveListener(eventType, Listener);
        }
    }
}
