/*
 * The same id-and-name record as a ScriptableObject asset; DBS0 stores arrays of these.
 */
using UnityEngine;

[System.Serializable]
public class AssetMainS : ScriptableObject
{
    public byte id;
    public string assetName;
}
