/*
 * Enemy carrying PureAttack that takes only 1 HP from every normal hit and double damage from
 * magic, with a saved introduction flag.
 */
using UnityEngine;

public class Ghost : IEnemy {
    static bool hasIntroduce = false;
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

    public Ghost()
    {
        idleStringName = new string[5] { "Ghost", "Ghost1", "Ghost2", "Ghost1", "Ghost" };
        PureAttack pureAttack = new PureAttack();
        pureAttack.Set(this);
    }

    public override void TakeNormalDamage(ICharacter target, int damage)
    {
        // The incoming amount is ignored, so a 20-damage hit still deals 1.
        base.TakeNormalDamage(target, 1);
    }

    public override void TakeMagicDamage(int damage)
    {
        // For example, a 2-damage Firing tick becomes 4.
        damage = damage * 2;
        base.TakeMagicDamage(damage);
    }
}
