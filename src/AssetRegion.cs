/*
 * A region asset that adds nativeName, isoCode2, isoCode3 and currency to the id-and-name record.
 */
using UnityEngine;

public class AssetRegion : AssetMainS
{
    public string nativeName;
    public string isoCode2;
    public string isoCode3;
    public string currency;
}
