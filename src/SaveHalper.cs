using UnityEngine;

/// <summary>
/// Saves flags and objects in PlayerPrefs; objects are stored as JsonUtility text under the key.
/// </summary>
public static class SaveHalper
{
    public static bool Load(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static void Save(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static T LoadObj<T>(string key)
    {
        return JsonUtility.FromJson<T>(PlayerPrefs.GetString(key));
    }

    public static void SaveObj(string key, object obj)
    {
        PlayerPrefs.SetString(key, JsonUtility.ToJson(obj));
    }
}
