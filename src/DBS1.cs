/*
 * Groups several DBS0 lists by the type1 index and forwards id, name, index and step lookups to
 * the chosen list, returning null when that slot is empty.
 */
using UnityEngine;

public class DBS1 : ScriptableObject
{
    public string name;

    public DBS0[] db0;

    public AssetMainS GetByID(byte type1, byte id)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByID(id);
    }

    public AssetMainS GetByName(byte type1, string value)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByName(value);
    }

    public AssetMainS GetByIndex(byte type1, byte index)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        // The byte parameter limits direct requests to 0 through 255 before DBS0 wraps them to its
        // own length.
        return db0.Get(type1).GetByIndex(index);
    }

    public AssetMainS GetByOrder(byte type1, int value)
    {
        if (db0[type1] == null)
        {
            return null;
        }

        return db0.Get(type1).GetByOrder(value);
    }
}
