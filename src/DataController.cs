/*
 * Loads the game's static tables from JSON and serves them through static lookups. InitDict, run
 * from Awake, fills a shared sprite table from the five inspector arrays. It then reads the enemy,
 * player, item, stage, passive and trigger tables, overlays saved passive levels, and attaches
 * icons by matching each entry's Name. Every static getter depends on InitDict having already run,
 * because none of them loads data on demand.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DialogItem
{
    public string key;
    public string value;
}

[System.Serializable]
public struct Coordinate
{
    public int X;
    public int Y;

    public Coordinate(int x,int y)
    {
        X = x;
        Y = y;
    }
}

public class DataController :MonoBehaviour
{
    const string EnemyDataPath = "Data/EnemyDataInfo";
    const string PlayerDataPath = "Data/PlayerDataInfo";
    const string StageDataPath = "Data/StageDataInfo";
    const string KnapsackItemDataPath = "Data/KnapsackItemInfo";
    const string PassiveDataPath = "Data/PassiveDataInfo";
    const string GameTriggerInfoPath = "Data/GameTriggerInfo";
    const string SavePassivePath = "PassiveLevelJson";
    /// <summary>
    /// Static, so it is shared by every instance and outlives this component; the enemy, player and
    /// item tables take their icons from it by Name.
    /// </summary>
    static Dictionary<string, Sprite> spriteDict = new Dictionary<string, Sprite>();
    static Dictionary<int, EnemyAttr> EnemyDict;
    static Dictionary<int, PlayerAttr> PlayerDict;
    static Dictionary<int, KnapsackItem> itemDict;
    static Dictionary<int, StageData> stageDict;
    static PassiveItem[] passiveList;
    public static Dictionary<int, TriggerItem> TriggerDict;
    public static int PlayerDictCount
    {
        get
        {
            return PlayerDict.Count; 
        }
    }
    public static Dictionary<int,StageData> StageDict
    {
        get { return stageDict; }
    }
    public static PassiveItem[] PassiveList
    {
        get { return passiveList; }
    }

    public Sprite[] sprites;
    public Sprite[] trapSprites;
    public Sprite[] ItemSprites;
    public Sprite[] skillSprites;
    public Sprite[] enemySprites;

    private void Awake()
    {
        InitDict();
    }

    public void InitDict()
    {
        // The table survives between InitDict calls, so it is emptied first; otherwise a second
        // call would throw on the first repeated key. For the same reason, sprite names must be
        // unique across all five arrays, since Dictionary.Add throws on a duplicate.
        spriteDict.Clear();
        foreach (var item in sprites)
        {
            spriteDict.Add(item.name, item);
        }
        foreach (var item in enemySprites)
        {
            spriteDict.Add(item.name, item);
        }
        foreach (var item in trapSprites)
        {
            spriteDict.Add(item.name, item);
        }
        foreach (var item in ItemSprites)
        {
            spriteDict.Add(item.name, item);
        }
        foreach (var item in skillSprites)
        {
            spriteDict.Add(item.name, item);
        }

        EnemyDict = ReadMessage.ReadJosn<int, EnemyAttr>(EnemyDataPath);
        PlayerDict = ReadMessage.ReadJosn<int, PlayerAttr>(PlayerDataPath);
        itemDict = ReadMessage.ReadJosn<int, KnapsackItem>(KnapsackItemDataPath);
        stageDict = ReadMessage.ReadJosn<int, StageData>(StageDataPath);
        // Passive data is an array rather than a keyed table, so saved levels are matched to it
        // purely by position.
        passiveList = ReadMessage.ReadJson<PassiveItem>(PassiveDataPath);
        // Saved levels overwrite the levels just read, index by index, up to the shorter of the
        // two arrays. With 5 passives and 3 saved levels, entries 0 to 2 take saved values and
        // entries 3 to 4 keep the table's levels.
        if (PlayerPrefs.HasKey(SavePassivePath))
        {
            DataArray<int> data = SaveHalper.LoadObj<DataArray<int>>(SavePassivePath);
            for (int i = 0; i < passiveList.Length && i < data.ListInfo.Length; i++)
            {
                passiveList[i].Level = data.ListInfo[i];
            }
        }
        TriggerDict = ReadMessage.ReadJosn<int, TriggerItem>(GameTriggerInfoPath);
        // Icons are attached only after every table and the sprite table are filled; enemies and
        // items with no matching sprite keep their current icon.
        foreach (var item in EnemyDict.Values)
        {
            if (spriteDict.ContainsKey(item.Name))
            {
                item.Icon = spriteDict[item.Name];
            }
        }
        foreach (var item in PlayerDict.Values)
        {
            // Unlike the enemy and item loops, this lookup has no guard, so every player entry's
            // Name must exist in spriteDict or InitDict throws here.
            item.Icon = spriteDict[item.Name];
        }
        foreach (var item in itemDict.Values)
        {
            if (spriteDict.ContainsKey(item.Name))
            {
                item.sprite = spriteDict[item.Name];
            }
        }
    }

    /// <summary>
    /// Builds a pool from the stage entry keyed by floor, using archerList when isRemote is set and
    /// enemyList otherwise, then draws num entries uniformly with replacement. For example,
    /// "3001;3002" with num 3 may give 3001, 3001, 3002. Every ';'-separated id must parse as an
    /// int and exist in EnemyDict, or int.Parse or the lookup throws.
    /// </summary>
    public static EnemyAttr[] GetEnemyAttrByRandom(StageName stageName, int floor,int num,bool isRemote = false)
    {
        string[] ids;
        if(isRemote)
        {
            string idstr = stageDict[floor].archerList;
            ids = idstr.Split(';');
        }
        else
        {
            string idstr = stageDict[floor].enemyList;
            ids = idstr.Split(';');
        }
       
        List<EnemyAttr> list = new List<EnemyAttr>();
        foreach (var item in ids)
        {
            EnemyAttr curAttr = EnemyDict[int.Parse(item)];
            list.Add(curAttr);
        }

        EnemyAttr[] attrs = new EnemyAttr[num];

        for (int i = 0; i < num; i++)
        {
            // Each pick goes through Clone rather than handing out the table entry itself.
            attrs[i] = list[Random.Range(0, list.Count)].Clone();
        }

        return attrs;
    }

    public static EnemyAttr GetEnemyAttrByID(int ID)
    {
        return EnemyDict.GetValue(ID).Clone();
    }

    public static EnemyAttr GetRandomEnemy(StageName stageName, int floor)
    {
        // Same enemyList pool as the non-remote branch above, but only one draw.
        string[] ids = stageDict[floor].enemyList.Split(';');
        return EnemyDict.GetValue(int.Parse(ids[Random.Range(0, ids.Length)])).Clone();
    }
    
    public static PlayerAttr GetPlayerAttr(int ID)
    {
        return PlayerDict.GetValue(ID).Clone();
    }
    
    public static KnapsackItem GetItemByID(int ID)
    {
        return itemDict[ID].Clone();
    }

    public static Sprite GetSprite(string spriteName)
    {
        return spriteDict.GetValue(spriteName);
    }
    public static TriggerItem GetTriggerItem(int id)
    {
        return TriggerDict[id];
    }
    public static TriggerItem GetRandomTriggerItem()
    {
        // Random.Range with int bounds excludes the upper bound, so the keys drawn run from 5001
        // through 5017, and each one must exist in TriggerDict.
        int index = Random.Range(5001, 5018);
        return TriggerDict[index];
    }

    /// <summary>
    /// Levels are written in passiveList order, the same index order InitDict uses when it reads
    /// them back.
    /// </summary>
    public static void SavePassiveLevel()
    {
        DataArray<int> data = new DataArray<int>();
        data.ListInfo = new int[passiveList.Length];
        for (int i = 0; i < passiveList.Length; i++)
        {
            data.ListInfo[i] = passiveList[i].Level;
        }
        SaveHalper.SaveObj(SavePassivePath, data);
    }
}
