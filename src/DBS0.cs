/*
 * A ScriptableObject list of AssetMainS assets with a cursor, curIndex, that each lookup moves to
 * the entry it returns. Entries can be found by id, by Unity object name, by wrapped index, by a
 * step from the cursor, or at random. Unmatched ids and names fall back to the first entry, while
 * id 255 and the empty name pick the last.
 */
using UnityEngine;

[System.Serializable]
public class DBS0 : ScriptableObject
{
    public AssetMainS[] assets;

    int curIndex;

    public AssetMainS GetByID(byte id)
    {
        if (assets != null)
        {
            if (id == 255)
            {
                curIndex = -1;
            }
            else if (assets.Length > 0)
            {
                curIndex = -1;
                try
                {
                    curIndex = System.Array.FindIndex(assets, (AssetMainS asset) => { return asset.id == id; });
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                }

                if (curIndex == -1)
                {
                    curIndex = 0;
                }
            }
            else
            {
                curIndex = 0;
            }
        }

        return GetByIndex(curIndex);
    }

    public AssetMainS GetByName(string value)
    {
        if (assets != null)
        {
            // The empty name maps to -1, which GetByIndex turns into the last entry; a null name
            // is not equal to string.Empty and goes on to the search.
            if (value == string.Empty)
            {
                curIndex = -1;
            }
            else if (assets.Length > 0)
            {
                curIndex = -1;
                try
                {
                    // Compares each asset's Unity object name (Object.name), not its assetName
                    // field.
                    curIndex = System.Array.FindIndex(assets, (AssetMainS asset) => { return asset.name == value; });
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                }

                if (curIndex == -1)
                {
                    curIndex = 0;
                }
            }
            else
            {
                curIndex = 0;
            }
        }

        return GetByIndex(curIndex);
    }

    public AssetMainS GetByIndex(int index)
    {
        // Wraps both ways: with 3 assets, index 4 becomes 1 and -1 becomes 2. An empty list is
        // not wrapped, and Get gives a default entry.
        if (assets.Length > 0)
            index = (index % assets.Length + assets.Length) % assets.Length;
        curIndex = index;

        return assets.Get(curIndex);
    }

    public AssetMainS GetByOrder(int value)
    {
        return GetByIndex(curIndex + value);
    }

    public AssetMainS GetRandom()
    {
        // Random.Range with ints excludes the upper bound, so 3 assets give 0, 1 or 2.
        curIndex = UnityEngine.Random.Range(0, assets.Length);

        return assets.Get(curIndex);
    }
}
