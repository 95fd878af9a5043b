/*
 * The same id-and-name record as a component on a scene object; DBM0 stores arrays of these.
 */
using UnityEngine;

public class AssetMainM : MonoBehaviour
{
    public byte id;
    public string assetName;
}
