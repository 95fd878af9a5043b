// Stand-in for NGUI (UIPopupList): a list of items whose chosen value runs onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string selected;

    public string value
    {
        get { return selected; }
        set
        {
            if (selected == value) return;
            selected = value;
            EventDelegate.Execute(onChange);
        }
    }

    public void Clear()
    {
        items.Clear();
    }
}
