/*
 * Enemy carrying the HJHW skill, with a one-time introduction flag stored in the save under its
 * attribute name.
 */
using UnityEngine;

public class GiantWolf : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// False is returned at most once per type, on the first check when no saved entry exists.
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

    public GiantWolf()
    {
        idleStringName = new string[5] { "GiantWolf", "GiantWolf1", "GiantWolf2", "GiantWolf3", "GiantWolf" };
        HJHW hjhw = new HJHW();
        hjhw.Set(this);
    }
}
