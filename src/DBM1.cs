using UnityEngine;

/// <summary>
/// Groups DBM0 tables by type1 and forwards each lookup to the chosen table.
/// </summary>
public class DBM1 : ScriptableObject
{
    public string name;

    public DBM0[] db0;

    public AssetMainM GetByID(byte type1, byte id)
    {
        // A null slot returns null; type1 at or beyond db0.Length throws IndexOutOfRangeException.
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByID(id);
    }

    public AssetMainM GetByIndex(byte type1, byte index)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByIndex(index);
    }

    public AssetMainM GetByOrder(byte type1, int value)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByOrder(value);
    }
}
