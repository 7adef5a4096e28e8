/*
 * Enemy with no skill attached, holding only idleStringName entries and a saved one-time
 * introduction flag.
 */
using UnityEngine;
using DG.Tweening;

public class Mucilage : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// The first check returns false and records true when the save has no entry.
    /// </summary>
    protected override bool HasIntroduce{
        get{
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

    public Mucilage() {
        idleStringName = new string[5] { "Mucilage", "Mucilage1", "Mucilage2", "Mucilage1", "Mucilage" };
    }
}
