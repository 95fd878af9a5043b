using UnityEngine;

/// <summary>
/// Paint entry of dbColors.
/// </summary>
public class AssetColor : AssetMainM
{
    public int price;
    public Color tintColor = Color.white;
}
