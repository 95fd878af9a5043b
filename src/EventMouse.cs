/*
 * Forwards Unity's seven OnMouse callbacks to matching UnityEvents; Unity sends these callbacks
 * only to objects that have a collider.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventMouse : MonoBehaviour
{
    public UnityEvent onMouseUpAsButton;
    public UnityEvent onMouseEnter;
    public UnityEvent onMouseOver;
    public UnityEvent onMouseDown;
    public UnityEvent onMouseDrag;
    public UnityEvent onMouseUp;
    public UnityEvent onMouseExit;

    /// <summary>
    /// Unity calls this only when the button is released over the same collider it was pressed on.
    /// </summary>
    void OnMouseUpAsButton()
    {
        onMouseUpAsButton.Invoke();
    }

    void OnMouseEnter()
    {
        onMouseEnter.Invoke();
    }

    void OnMouseOver()
    {
        onMouseOver.Invoke();
    }

    void OnMouseDown()
    {
        onMouseDown.Invoke();
    }

    void OnMouseDrag()
    {
        onMouseDrag.Invoke();
    }

    void OnMouseUp()
    {
        onMouseUp.Invoke();
    }

    void OnMouseExit()
    {
        onMouseExit.Invoke();
    }
}
