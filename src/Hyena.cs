/*
 * Enemy carrying the SocialEnemy skill, the same skill OrcArcher uses, with a saved introduction
 * flag.
 */
using UnityEngine;

public class Hyena : IEnemy{
    static bool hasIntroduce = false;
    /// <summary>
    /// Reads the save only while the static flag is false, and returns false just once per type.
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

    public Hyena() {
        idleStringName = new string[5] { "Hyena", "Hyena1", "Hyena2", "Hyena1", "Hyena" };
        SocialEnemy socialEnemy = new SocialEnemy();
        socialEnemy.Set(this);
    }
}
