/*
 * Enemy carrying the Anorexia skill, like HungryHunter, with a saved introduction flag.
 */
using UnityEngine;

public class Licker : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// Returns false only on the first check for a type that has not been seen in the save.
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

    public Licker()
    {
        idleStringName = new string[5] { "Licker", "Licker1", "Licker2", "Licker3", "Licker" };
        Anorexia anorexia = new Anorexia();
        anorexia.Set(this);
    }
}
