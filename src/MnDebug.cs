using UnityEngine;

public class MnDebug : Singleton<MnDebug>
{
    public bool debugMode;

    /// <summary>
    /// Prints only while an MnDebug with debugMode on is in the scene.
    /// </summary>
    public static void Log(object message)
    {
        if (ins && ins.debugMode)
        {
            Debug.Log(message);
        }
    }
}
