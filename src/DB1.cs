/*
 * Groups several DB0 lists, picked by the type1 index, and forwards each lookup to that list,
 * giving null when its slot is empty. Each DB0 keeps its own cursor, so GetByOrder steps within
 * one list only.
 */
using UnityEngine;

public class DB1 : ScriptableObject
{
    public string name;

    public DB0[] db0;

    public AssetMain GetByID(byte type1, byte id)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByID(id);
    }

    public AssetMain GetByIndex(byte type1, byte index)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByIndex(index);
    }

    public AssetMain GetByOrder(byte type1, int value)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByOrder(value);
    }
}
