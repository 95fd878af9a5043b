using UnityEngine;

/// <summary>
/// Listens to the messenger's eventType while enabled.
/// </summary>
public abstract class MsnBase : MonoBehaviour
{
    public string eventType;
    public string subType;

    protected abstract void Register(bool value);

    protected void OnEnable()
    {
        Register(true);
    }

    protected void OnDisable()
    {
        Register(false);
    }
}
