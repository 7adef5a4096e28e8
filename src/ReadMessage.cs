using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the data tables under Resources, each a DataArray in JSON.
/// </summary>
public static class ReadMessage
{
    public static T[] ReadJson<T>(string path)
    {
        TextAsset text = Resources.Load<TextAsset>(path);
        return JsonUtility.FromJson<DataArray<T>>(text.text).ListInfo;
    }

    public static Dictionary<TKey, TValue> ReadJosn<TKey, TValue>(string path) where TValue : DataModel<TKey>
    {
        Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
        foreach (var item in ReadJson<TValue>(path))
        {
            dict.Add(item.ID, item);
        }
        return dict;
    }
}
