/*
 * Serializable stage record keyed by int, holding a key mode, a boss flag and list strings.
 */
using System;
[Serializable]
public class StageData: DataModel<int>
{
    public KeyMode keyMode;
    public bool bossStage;
    public string enemyList;
    public string archerList;
    public string rescue;
}
