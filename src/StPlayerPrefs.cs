using UnityEngine;
using System.IO;

/// <summary>
/// Stores raw bytes as one file per key under persistentDataPath.
/// </summary>
public static class StPlayerPrefs
{
    static string Path(string file)
    {
        // The key "progress" becomes persistentDataPath/progress.save, so a key must be a valid
        // file name.
        return Application.persistentDataPath + "/" + file.ToString() + ".save";
    }

    public static void Set(string file, byte[] data)
    {
        File.WriteAllBytes(Path(file), data);
    }

    public static byte[] Get(string file)
    {
        if (File.Exists(Path(file)))
        {
            return File.ReadAllBytes(Path(file));
        }
        else
        {
            // null means nothing has been saved under this key.
            return null;
        }
    }

    public static void DeleteAll()
    {
        // Deletes the whole persistentDataPath folder recursively, including files this class did
        // not write, and makes it again empty for the next save.
        DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath);
        di.Delete(true);
        di.Create();
    }
}
