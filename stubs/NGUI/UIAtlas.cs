// Stand-in for NGUI (atlas): UIAtlas lists its sprites as UISpriteData by name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

[System.Serializable]
public class UISpriteData
{
    public string name = "";
}
