/*
 * Enemy carrying the Rage skill, like the orc bosses but without their Boss type.
 */
using UnityEngine;

public class OrcWarrier : IEnemy{
    static bool hasIntroduce = false;
    /// <summary>
    /// Returns false only on the first check for a type missing from the save, and true from then
    /// on.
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

    public OrcWarrier() {
        Rage rage = new Rage();
        rage.Set(this);
        idleStringName = new string[4] { "OrcWarrier1", "OrcWarrier2", "OrcWarrier3", "OrcWarrier" };
    }
}
