/*
 * Enemy carrying the SuckBlood skill with a saved introduction flag; it differs from Leech only in
 * its idleStringName entries.
 */
using UnityEngine;

public class HugeMosquito : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// The static field means every HugeMosquito shares one flag, and the save is read only until
    /// the flag becomes true.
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

    public HugeMosquito()
    {
        idleStringName = new string[5] { "HugeMosquito", "HugeMosquito1", "HugeMosquito2", "HugeMosquito1", "HugeMosquito" };
        SuckBlood suckBlood = new SuckBlood();
        suckBlood.Set(this);
    }
}
