/*
 * A paint setting holding a diffuse colour, with custom .NET serialization. GetObjectData writes
 * the colour under the key "diffuse", and the serialization constructor reads it back through
 * GetValue.MyGetObject, so the two keys must match.
 */
using UnityEngine;
using System.Runtime.Serialization;

[System.Serializable]
public class PaintBase : ISerializable
{
    public Color diffuse = Color.white;

    public PaintBase()
    {
    }

    public PaintBase(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetObject(info, ref diffuse, "diffuse");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("diffuse", diffuse);
    }
}
