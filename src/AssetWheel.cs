using UnityEngine;

/// <summary>
/// Wheel entry of dbParts (list 1).
/// </summary>
public class AssetWheel : AssetMainM
{
    public int price;
}
