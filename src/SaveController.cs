/*
 * Lazily created singleton that keeps the saved run, the sound volume and a first-launch flag in
 * PlayerPrefs. The run is stored through SaveHalper under a single key.
 */
using UnityEngine;

public class SaveController
{
    private static SaveController _instance;
    private const string DataKey = "PlayerData";
    private const string SoundSaveKey = "soundSave";
    private const string firstGameKey = "firstGameKey";

    public static SaveController Instance
    {
        get {
            if(_instance == null)
            {
                _instance = new SaveController();
            }
            return _instance;
        }
    }

    public bool HasData
    {
        get { return PlayerPrefs.HasKey(DataKey); }
    }

    public void SaveSound(float num)
    {
        PlayerPrefs.SetFloat(SoundSaveKey, num);
    }

    /// <summary>
    /// Returns 1 when no volume was ever saved.
    /// </summary>
    public float LoadSound()
    {
       return PlayerPrefs.GetFloat(SoundSaveKey,1);
    }

    /// <summary>
    /// Only the key's presence matters: once SetNotFirstGame writes it, this returns false.
    /// </summary>
    public bool FirstGame()
    {
        return !PlayerPrefs.HasKey(firstGameKey);
    }

    public void SetNotFirstGame()
    {
        PlayerPrefs.SetString(firstGameKey, "玩的开心");
    }


    /// <summary>
    /// Returns null when there is no saved run, so callers check HasData first.
    /// </summary>
    public SaveModel Load()
    {
        if(PlayerPrefs.HasKey(DataKey))
        {
            return SaveHalper.LoadObj<SaveModel>(DataKey);
        }
        Debug.Log("没有存档");
        return null;
    }

    public void Save(SaveModel data)
    {
        SaveHalper.SaveObj(DataKey, data);
    }

    /// <summary>
    /// Removes only the saved run; the sound and first-launch keys stay.
    /// </summary>
    public void Clear()
    {
        PlayerPrefs.DeleteKey(DataKey);
    }
}
