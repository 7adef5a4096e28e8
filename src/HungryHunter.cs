/*
 * Enemy carrying the Anorexia skill, with a one-time introduction flag saved under attr.Name.
 */
using UnityEngine;
using DG.Tweening;

public class HungryHunter : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// attr must already be set when this is read, because the save key comes from attr.Name. The
    /// first check saves true and returns false when nothing was stored; any later check returns
    /// true.
    /// </summary>
    protected override bool HasIntroduce {
        get {
            if (!hasIntroduce) {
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

    public HungryHunter()
    {
        Anorexia anorexia = new Anorexia();
        anorexia.Set(this);
        idleStringName = new string[5] { "HungryHunter", "HungryHunter1", "HungryHunter2", "HungryHunter3", "HungryHunter" };
    }
}
