/*
 * Holds one car's purchase and tuning state and round-trips it through ISerializable by key name.
 * MnPlayer.Write stores it, and the deserializing constructor rebuilds it.
 */
using System;
using System.Runtime.Serialization;

/// <summary>
/// One car's save, per body id: bought, its colours, wheels, upgrades and NOS. Saved under
/// "car" + id.
/// </summary>
[Serializable]
public class AssetCarSave : AssetMain, ISerializable
{
    public bool owned;
    public bool[] colors = new bool[0];
    public bool[] wheels = new bool[0];
    public byte curColor;
    public byte curWheel;
    public float[] upgrades = new float[0];
    public float curNos;

    public AssetCarSave()
    {
    }

    public AssetCarSave(SerializationInfo info, StreamingContext context)
    {
        // Each key written in GetObjectData must be read here under the same name. A save without
        // a key keeps that field's initializer, so colors stays an empty array, not null, and
        // curNos stays 0.
        GetValue.MyGetObject(info, ref id, "id");
        GetValue.MyGetObject(info, ref owned, "owned");
        GetValue.MyGetObject(info, ref colors, "colors");
        GetValue.MyGetObject(info, ref wheels, "wheels");
        GetValue.MyGetObject(info, ref curColor, "curColor");
        GetValue.MyGetObject(info, ref curWheel, "curWheel");
        GetValue.MyGetObject(info, ref upgrades, "upgrades");
        GetValue.MyGetObject(info, ref curNos, "curNos");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("id", id);
        info.AddValue("owned", owned);
        info.AddValue("colors", colors);
        info.AddValue("wheels", wheels);
        info.AddValue("curColor", curColor);
        info.AddValue("curWheel", curWheel);
        info.AddValue("upgrades", upgrades);
        info.AddValue("curNos", curNos);
    }

    /// <summary>
    /// A copy whose arrays are its own.
    /// </summary>
    public object Clone()
    {
        // MemberwiseClone shares the arrays, so each one is copied again; otherwise edits to
        // tempCarSave would also change the stored save.
        AssetCarSave save = (AssetCarSave)MemberwiseClone();
        save.colors = (bool[])colors.Clone();
        save.wheels = (bool[])wheels.Clone();
        save.upgrades = (float[])upgrades.Clone();
        return save;
    }

    public void Save()
    {
        MnPlayer.Write("car" + id, this);
    }
}
