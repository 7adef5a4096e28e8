/*
 * Bat enemy that carries the NightAssault and SuckBlood skills and records in the save the first
 * time its introduction is checked.
 */
using UnityEngine;

public class Bat : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// The static flag is shared by all Bats. The first read loads the saved value for attr.Name;
    /// if nothing was saved, it saves true and returns false once. Every later read returns true
    /// without touching the save.
    /// </summary>
    protected override bool HasIntroduce {
        get {
            if (!hasIntroduce)
            {
                hasIntroduce = SaveHalper.Load(attr.Name);
                if(hasIntroduce==true)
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
    public Bat()
    {
        idleStringName = new string[5] { "Bat", "Bat1", "Bat2", "Bat1", "Bat" };
        NightAssault nightAssault = new NightAssault();
        SuckBlood suckBlood = new SuckBlood();
        nightAssault.Set(this);
        suckBlood.Set(this);
    }
}
