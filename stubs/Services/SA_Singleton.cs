// Stand-in for the mobile services plug-in (base types): SA_Singleton makes its object on first use and keeps it across loads; SA_StatusBar prints its text.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T made;

    public static T Instance
    {
        get
        {
            if (!made)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                made = go.AddComponent<T>();
            }
            return made;
        }
    }

    public static T instance
    {
        get { return Instance; }
    }
}

public static class SA_StatusBar
{
    static string shown = "";

    public static string text
    {
        get { return shown; }
        set
        {
            shown = value;
            Debug.Log(value);
        }
    }
}
