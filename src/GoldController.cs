/*
 * Holds the player's coin total as a lazily created singleton backed by PlayerPrefs. It starts
 * from the stored value, or 0 when none exists. Every change through Gold raises OnChangeGold;
 * PlusCoin can persist at once, while UseCoin changes only memory until Save runs.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class GoldController
{
    private const string CoinSaveName = "CoinSaveName";
    private int gold;
    static GoldController _instance;
    
    private GoldController()
    {
        gold = PlayerPrefs.GetInt(CoinSaveName);
    }

    public int Gold
    {
        get
        { return gold; }
        // Every assignment, whether a gain or a spend, notifies listeners with the new total.
        set
        {
            gold = value;
            if (OnChangeGold != null)
            {
                OnChangeGold(value);
            }
        }
    }

    public event System.Action<int> OnChangeGold;

    public static GoldController Instance
    {
        get {
            if (_instance == null)
            {
                _instance = new GoldController();
            }

            return _instance;
        }
    }

    public void PlusCoin(int count,bool needsave)
    {
        Gold += count;
        if(needsave)
        {
            Save();
        }
       
    }	

    /// <summary>
    /// When the total is short, it returns false and leaves the total unchanged; a successful spend
    /// is not written to PlayerPrefs.
    /// </summary>
    public bool UseCoin(int count)
    {
        if(Gold >= count)
        {
            Gold -= count;
            return true;
        }
        return false;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(CoinSaveName, gold);
    }

    /// <summary>
    /// Drops unsaved changes by reloading the stored total. Because it assigns the field rather
    /// than Gold, it notifies listeners itself.
    /// </summary>
    public void ResetGold()
    {
        gold = PlayerPrefs.GetInt(CoinSaveName);
        if (OnChangeGold != null)
        {
            OnChangeGold(gold);
        }
    }
}
