// Stand-in helper for the plug-ins: runs their callbacks on the next frame, as answers that come back later.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class StandInLater : MonoBehaviour
{
    static StandInLater runner;
    List<Action> pending = new List<Action>();

    public static void Add(Action action)
    {
        if (!runner)
        {
            GameObject go = new GameObject("StandInLater");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<StandInLater>();
        }
        runner.pending.Add(action);
    }

    void Update()
    {
        List<Action> now = pending;
        pending = new List<Action>();
        foreach (Action action in now) action();
    }
}
