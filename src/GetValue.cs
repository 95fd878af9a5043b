using System.Runtime.Serialization;

/// <summary>
/// Reads saved values by name; a key missing from an older save keeps the field's default.
/// </summary>
public static class GetValue
{
    public static void MyGetObject<T>(SerializationInfo info, ref T value, string name)
    {
        foreach (SerializationEntry entry in info)
        {
            if (entry.Name == name)
            {
                value = (T)info.GetValue(name, typeof(T));
                return;
            }
        }
    }
}
