/*
 * Enemy with no skill attached; it sets four idleStringName entries and keeps a saved introduction
 * flag.
 */
using UnityEngine;

public class Mud : IEnemy {
    static bool hasIntroduce = false;
    /// <summary>
    /// False is returned only once, on a first check with nothing saved.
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

    public Mud() {
        idleStringName = new string[4] { "Mud1", "Mud2", "Mud1", "Mud" };
    }
}
