/*
 * Enemy carrying the SuckBlood skill, with a one-time introduction flag stored in the save.
 */
using UnityEngine;

public class Leech : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// On the first read it loads the saved value; if none exists, it saves true and returns false.
    /// Later reads return true.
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

    public Leech()
    {
        idleStringName = new string[5] { "Leech", "Leech1", "Leech2", "Leech1", "Leech" };
        SuckBlood suckBlood = new SuckBlood();
        suckBlood.Set(this);
    }
}
