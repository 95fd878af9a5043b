/*
 * A serializable record pairing a byte id with a name; DB0 stores arrays of these.
 */
using UnityEngine;

[System.Serializable]
public class AssetMain
{
    public byte id;
    public string assetName;
}
