/*
 * Holds career progress and writes and reads it by key name, like the car saves. Keys missing from
 * an older save keep the initializers below.
 */
using System;
using System.Runtime.Serialization;

/// <summary>
/// Career progress, saved under "level": unlocked levels and best scores by level id.
/// </summary>
[Serializable]
public class LevelSave : ISerializable
{
    public int maxLevel;
    public int curLevel;
    /// <summary>
    /// Entry 0 is true so that level id 0 is open on a fresh save. MnPlayer.SetScore writes into
    /// unlocked and score by level id through ArrayEx.Set.
    /// </summary>
    public bool[] unlocked = new bool[] { true };
    public int[] score = new int[0];

    public LevelSave()
    {
    }

    public LevelSave(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetObject(info, ref maxLevel, "maxLevel");
        GetValue.MyGetObject(info, ref curLevel, "curLevel");
        GetValue.MyGetObject(info, ref unlocked, "unlocked");
        GetValue.MyGetObject(info, ref score, "score");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("maxLevel", maxLevel);
        info.AddValue("curLevel", curLevel);
        info.AddValue("unlocked", unlocked);
        info.AddValue("score", score);
    }

    public void Save()
    {
        MnPlayer.Write("level", this);
    }
}
