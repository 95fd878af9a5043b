/*
 * A ScriptableObject list of AssetMainM components with a cursor, curIndex, that each lookup moves
 * to the entry it returns; GetByOrder steps from that cursor and wraps at both ends. Unlike DB0,
 * the cursor is public, so it shows in the inspector and can be set from outside.
 */
using UnityEngine;

[System.Serializable]
public class DBM0 : ScriptableObject
{
    public int curIndex;
    public AssetMainM[] assets;

    public AssetMainM GetByID(byte id)
    {
        if (assets != null)
        {
            // Id 255 sets -1, which GetByIndex wraps to the last entry.
            if (id == 255)
            {
                curIndex = -1;
            }
            else if (assets.Length > 0)
            {
                curIndex = -1;
                try
                {
                    curIndex = System.Array.FindIndex(assets, (AssetMainM asset) => { return asset.id == id; });
                }
                catch (System.Exception e)
                {
                    Debug.Log(e);
                }

                // An unknown id, or one whose search threw, falls back to index 0: with ids 5, 7,
                // 9, GetByID(9) gives 2 and GetByID(6) gives 0.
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

    public AssetMainM GetByIndex(int index)
    {
        // Wraps both ways: with 3 assets, index 4 becomes 1 and -1 becomes 2. An empty list is
        // not wrapped, and Get gives a default entry.
        if (assets.Length > 0)
            index = (index % assets.Length + assets.Length) % assets.Length;
        curIndex = index;

        return assets.Get(curIndex);
    }

    public AssetMainM GetByOrder(int value)
    {
        return GetByIndex(curIndex + value);
    }

    public AssetMainM GetRandom()
    {
        curIndex = UnityEngine.Random.Range(0, assets.Length);

        return assets.Get(curIndex);
    }
}
