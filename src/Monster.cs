/*
 * Enemy carrying the Nocturnal skill, with a one-time introduction flag kept in the save.
 */
using UnityEngine;

public class Monster : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// The static flag is shared by the type; the save is checked until it reads true, and false is
    /// returned only the first time.
    /// </summary>
    protected override bool HasIntroduce
    {
        get
        {
            if (!hasIntroduce)
            {
                hasIntroduce = SaveHalper.Load(attr.Name);
                if (hasIntroduce == true)
                {
                    return true;
                }
                hasIntroduce = true;
                SaveHalper.Save(attr.Name, true);
                return false;
            }
            return true;
        }
    }
    public Monster()
    {
        Nocturnal nocturnal = new Nocturnal();
        nocturnal.Set(this);
        idleStringName = new string[5] { "Monster", "Monster1", "Monster2", "Monster3", "Monster" };
    }
}
