// Stand-in for NGUI (UIButton): a click runs onClick while isEnabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    // As in NGUI: enabled while the component is, and its collider, if it has one.
    public bool isEnabled { get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); } }
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}
