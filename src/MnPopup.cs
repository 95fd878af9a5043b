using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The message window. Its accept and cancel buttons call Accept and Cancel, which close it and
/// run the delegates given to Show.
/// </summary>
public class MnPopup : Singleton<MnPopup>
{
    public GameObject window;
    public UILabel headerLabel;
    public UILabel infoLabel;
    public UILabel acceptLabel;

    List<EventDelegate> onAccept;
    List<EventDelegate> onCancel;

    public void Show(List<EventDelegate> onAccept = null, List<EventDelegate> onCancel = null)
    {
        this.onAccept = onAccept;
        this.onCancel = onCancel;
        window.SetActive(true);
    }

    public void Accept()
    {
        Close(onAccept);
    }

    public void Cancel()
    {
        Close(onCancel);
    }

    /// <summary>
    /// Closes first, so a delegate may open the popup again.
    /// </summary>
    void Close(List<EventDelegate> delegates)
    {
        window.SetActive(false);
        EventDelegate.Execute(delegates);
    }
}
