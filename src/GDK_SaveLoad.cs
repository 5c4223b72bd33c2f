using System.IO;
using UnityEngine;

/// <summary>
/// Keeps SaveData.Instance in one JSON file under Application.persistentDataPath.
/// </summary>
public static class GDK_SaveLoad
{
    static string SavePath
    {
        get { return Application.persistentDataPath + "/SaveData.json"; }
    }

    /// <summary>
    /// Replaces SaveData.Instance with the saved data; with no save file the current data (the
    /// defaults on a first start) stays.
    /// </summary>
    public static void LoadProgress()
    {
        if (File.Exists(SavePath))
        {
            SaveData.Instance = JsonUtility.FromJson<SaveData>(File.ReadAllText(SavePath));
        }
    }

    /// <summary>
    /// Writes the snapshot SaveObjectCreator builds from SaveData.Instance.
    /// </summary>
    public static void SaveProgress()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonUtility.ToJson(SaveData.Instance.SaveObjectCreator()));
    }

    public static void DeleteProgress()
    {
        if (File.Exists(SavePath))
        {
            File.Delete(SavePath);
        }
    }
}
