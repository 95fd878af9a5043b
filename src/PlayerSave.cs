/*
 * Keeps the player's saved progress and settings as public fields and converts them through the
 * ISerializable pattern. GetObjectData writes each field under a string key, and the deserializing
 * constructor reads the same seventeen keys back with GetValue.MyGetObject, passing each field by
 * ref. Field initializers run before that constructor's body, so each field holds its declared
 * default, such as 100 energy, before the stored value is applied. Save passes the whole object to
 * MnPlayer.Write.
 */
using System;
using System.Runtime.Serialization;

/// <summary>
/// The player's money, energy, timers, name and settings, saved under "player".
/// </summary>
[Serializable]
public class PlayerSave : ISerializable
{
    public byte lastCar;
    public int cash;
    public int gold;
    public int energy = 100;
    public DateTime waitT = DateTime.MinValue;
    public DateTime dailyT = DateTime.MinValue;
    public int dailySerie;
    public int score;
    public string nick = "Player";
    public string flag = "000";
    public float music = 1f;
    public float effects = 1f;
    public string cam = "";
    public string control = "Button";
    public string layout = "Right";
    public string quality = "Low";
    public bool allCars;

    /// <summary>
    /// Builds a fresh save in which every field keeps its declared value.
    /// </summary>
    public PlayerSave()
    {
    }

    public PlayerSave(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetObject(info, ref lastCar, "lastCar");
        GetValue.MyGetObject(info, ref cash, "cash");
        GetValue.MyGetObject(info, ref gold, "gold");
        GetValue.MyGetObject(info, ref energy, "energy");
        GetValue.MyGetObject(info, ref waitT, "waitT");
        GetValue.MyGetObject(info, ref dailyT, "dailyT");
        GetValue.MyGetObject(info, ref dailySerie, "dailySerie");
        GetValue.MyGetObject(info, ref score, "score");
        GetValue.MyGetObject(info, ref nick, "nick");
        GetValue.MyGetObject(info, ref flag, "flag");
        GetValue.MyGetObject(info, ref music, "music");
        GetValue.MyGetObject(info, ref effects, "effects");
        GetValue.MyGetObject(info, ref cam, "cam");
        GetValue.MyGetObject(info, ref control, "control");
        GetValue.MyGetObject(info, ref layout, "layout");
        GetValue.MyGetObject(info, ref quality, "quality");
        GetValue.MyGetObject(info, ref allCars, "allCars");
    }

    /// <summary>
    /// Each key written here must be the exact string the constructor reads for that field, or the
    /// stored value and the field will no longer be paired.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("lastCar", lastCar);
        info.AddValue("cash", cash);
        info.AddValue("gold", gold);
        info.AddValue("energy", energy);
        info.AddValue("waitT", waitT);
        info.AddValue("dailyT", dailyT);
        info.AddValue("dailySerie", dailySerie);
        info.AddValue("score", score);
        info.AddValue("nick", nick);
        info.AddValue("flag", flag);
        info.AddValue("music", music);
        info.AddValue("effects", effects);
        info.AddValue("cam", cam);
        info.AddValue("control", control);
        info.AddValue("layout", layout);
        info.AddValue("quality", quality);
        info.AddValue("allCars", allCars);
    }

    public void Save()
    {
        MnPlayer.Write("player", this);
    }
}
