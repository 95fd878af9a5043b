using System;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// The social login state, saved under "profile". The picture is kept for the session only and
/// comes back with the next login.
/// </summary>
[Serializable]
public class ProfileSave : ISerializable
{
    public bool fbLog;
    [NonSerialized]
    public Sprite pPicS;

    public ProfileSave()
    {
    }

    public ProfileSave(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetObject(info, ref fbLog, "fbLog");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("fbLog", fbLog);
    }

    public void SetProfilePicture(Texture2D tex)
    {
        pPicS = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    public void Save()
    {
        MnPlayer.Write("profile", this);
    }
}
