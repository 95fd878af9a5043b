using UnityEngine;

/// <summary>
/// Car body entry of dbParts (list 0).
/// </summary>
public class AssetBody : AssetMainM
{
    public int price;
    /// <summary>
    /// The max level that gives this body for free; -1 for none.
    /// </summary>
    public int giftLevel = -1;
    public PerfInfo[] perfInfos;
}
