// Stand-in for the Unity engine: PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

// Integers as "key=value" lines in a file under persistentDataPath: saved on each change, read
// again when that folder changes.
public static class PlayerPrefs
{
    static Dictionary<string, int> values;
    static string loadedFrom;

    static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

    static Dictionary<string, int> Values
    {
        get
        {
            if (values == null || FilePath != loadedFrom)
            {
                loadedFrom = FilePath;
                values = !File.Exists(loadedFrom) ? new() : File.ReadAllLines(loadedFrom)
                    .Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]));
            }
            return values;
        }
    }

    public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
    public static bool HasKey(string key) => Values.ContainsKey(key);

    public static void SetInt(string key, int value)
    {
        Values[key] = value;
        Save();
    }

    public static void DeleteAll()
    {
        Values.Clear();
        Save();
    }

    /// <summary>
    /// Unity's PlayerPrefs writes to disk only on PlayerPrefs.Save or on quit, not on every SetInt
    /// and DeleteAll as this stub does.
    /// </summary>
    static void Save() => File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
}
