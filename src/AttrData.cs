/*
 * Serializable attribute records for enemies and players, sharing a base of name, attack, HP,
 * dodge, description and icon. Both constructors set HP to HPMax, so each new or cloned record
 * starts at full health. PlayerAttr.LevelUp then raises a player record according to its level.
 */
using UnityEngine;

[System.Serializable]
public class Attr:DataModel<int>
{
    public string Name;
    public int Attack;
    public int HPMax;
    public int HP;
    public int Dodge;
    public string Des;
    public Sprite Icon;
}

//敌人属性类
[System.Serializable]
public class EnemyAttr : Attr{
    public bool Remote;         //true为远程攻击
    //初始化构造函数
    public EnemyAttr(string Name,int ID,int Attack, int HPMax, int Dodge , bool Remote, string Des, Sprite Icon)
    {
        this.Name=Name;
        this.ID=ID;
        this.Attack = Attack;
        this.HPMax = HPMax;
        this.Dodge = Dodge;
        this.Remote = Remote;
        this.Des = Des;          //简短描述
        this.Icon = Icon;
        HP=HPMax;                //血量初始化
    }

    public EnemyAttr()
    {

    }

    /// <summary>
    /// Rebuilds the record through the constructor, so the copy has HP reset to HPMax rather than
    /// keeping the current HP.
    /// </summary>
    public EnemyAttr Clone()
    {
        return new EnemyAttr(Name,ID, Attack, HPMax, Dodge, Remote, Des, Icon);
    }
}

//玩家属性类
[System.Serializable]
public class PlayerAttr : Attr 
{
    public int Meat=5;        //携带肉量
    public int Crit;          //暴击   0  -100
    public int KillNum;       //击杀
    public int eliteNum;      //精英击杀
    public int bossNum;       //Boss 击杀
    public int Armor;         //护甲
    public bool relived;      //复活
    public PlayerAttr(string Name, int ID, int Attack, int HPMax, int Armor, int Dodge, int Crit, string Des, Sprite Icon) 
    {
        this.Name = Name;
        this.ID = ID;
        this.Attack = Attack;
        this.HPMax = HPMax;
        this.Armor = Armor;
        this.Dodge = Dodge;
        this.Crit = Crit;
        this.Des = Des;
        this.Icon = Icon;
        HP=HPMax;
    }

    public PlayerAttr()
    {

    }

    /// <summary>
    /// Goes through the constructor, so HP returns to HPMax and Meat falls back to its default of
    /// 5. KillNum, eliteNum, bossNum and relived are not carried over.
    /// </summary>
    public PlayerAttr Clone()
    {
        return new PlayerAttr(Name, ID, Attack, HPMax, Armor, Dodge, Crit, Des, Icon);
    }

    /// <summary>
    /// Adds to the current stats once for each level from 2 up to level, so a level of 1 or less
    /// changes nothing. For level 4 the loop gives Attack +1, Crit +2, HPMax and HP +10, Dodge +1
    /// and Armor +7.
    /// </summary>
    public void LevelUp(int level)
    {
        //从2开始升级
        for(int i = 2; i <= level; i++)
        {
            if (i % 3 == 0)
            {
                Attack += 1;
            }
            if (i % 2 == 0) {
                Crit++;
                HPMax += 5;
                HP += 5;
            }
            else
            {
                Dodge++;
                Armor += 7;
            }
        }
    }       

}
