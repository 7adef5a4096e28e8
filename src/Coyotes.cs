/*
 * Enemy carrying the BleedAttack skill, with a one-time introduction flag stored in the save under
 * attr.Name. GetInstance simply returns a new Coyotes.
 */
using UnityEngine;

public class Coyotes : IEnemy{
    static bool hasIntroduce = false;
    /// <summary>
    /// The flag is static, so the first check by any one Coyotes marks the whole type as
    /// introduced, both for the session and in the save.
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

    public Coyotes() {
        idleStringName = new string[5] { "Coyotes", "Coyotes1", "Coyotes2", "Coyotes1", "Coyotes" };
        BleedAttack bleedAttack = new BleedAttack();
        bleedAttack.Set(this);
    }

    public static Coyotes GetInstance() {
        return new Coyotes();
    }
}
