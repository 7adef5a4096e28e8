/*
 * Enemy carrying the PoisonAttack skill, with a saved introduction flag; GetInstance returns a new
 * Mushroom on each call.
 */
using UnityEngine;

public class Mushroom : IEnemy{
    static bool hasIntroduce = false;
    /// <summary>
    /// The static flag is shared by all Mushrooms and is loaded from the save under attr.Name until
    /// it turns true.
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

    public Mushroom() {
        PoisonAttack poisonAttack = new PoisonAttack();
        poisonAttack.Set(this);
        idleStringName = new string[4] { "Mushroom1", "Mushroom2", "Mushroom1", "Mushroom" };
    }

    public static Mushroom GetInstance() {
        return new Mushroom();
    }
}
