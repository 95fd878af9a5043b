/*
 * Serializable data holder for three strings: mode, scene and day time.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMode
{
    public string mode;
    public string scene;
    public string dayTime;

    /// <summary>
    /// Fields stay null until set.
    /// </summary>
    public GameMode()
    {
    }
}
