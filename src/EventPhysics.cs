/*
 * Turns trigger contacts into onEnter and onExit events for colliders matching otherName or
 * otherTag. It counts the matching colliders inside, so onExit fires only once the last of them
 * leaves.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventPhysics : MonoBehaviour
{
    public string otherName = "null", otherTag = "null";
    public UnityEvent onEnter, onExit;
    int count;

    void OnTriggerEnter(Collider other)
    {
        // The name is checked first, so a collider matching both name and tag counts once.
        if (other.name == otherName)
        {
            OnEnter();
        }
        else if (other.tag == otherTag)
        {
            OnEnter();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == otherName)
        {
            OnExit();
        }
        else if (other.tag == otherTag)
        {
            OnExit();
        }
    }

    void OnEnter()
    {
        count++;
        if (count > 0)
        {
            onEnter.Invoke();
        }
    }

    void OnExit()
    {
        count--;
        if (count < 1)
        {
            onExit.Invoke();
        }
    }
}
