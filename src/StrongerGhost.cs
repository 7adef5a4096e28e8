/*
 * An enemy that attaches a PureAttack to itself, shows its description only on its first entry
 * ever, and changes how incoming damage is counted.
 */
using UnityEngine;

public class StrongerGhost : IEnemy
{
    static bool hasIntroduce;
    public StrongerGhost()
    {
        idleStringName = new string[] { "StrongerGhost", "StrongerGhost1", "StrongerGhost2", "StrongerGhost3", "StrongerGhost" };
        PureAttack pureAttack = new PureAttack();
        pureAttack.Set(this);
    }

    protected override bool HasIntroduce
    {
        get
        {
            if (!hasIntroduce)
            {
                hasIntroduce = SaveHalper.Load(attr.Name);
                if (hasIntroduce)
                {
                    return true;
                }
                else
                {
                    hasIntroduce = true;
                    SaveHalper.Save(attr.Name, true);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Every normal hit deals exactly 1 whatever the attacker's damage, but still passes through
    /// TankDamage and the damage hooks.
    /// </summary>
    public override void TakeNormalDamage(ICharacter target, int damage)
    {
        base.TakeNormalDamage(target, 1);
    }

    /// <summary>
    /// Magic damage is doubled before the base applies it: 6 becomes 12, and 999 becomes 1998.
    /// </summary>
    public override void TakeMagicDamage(int damage)
    {
        damage *= 2;
        base.TakeMagicDamage(damage);
    }
}
