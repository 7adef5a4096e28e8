/*
 * Replaces the owner's NormalAttack handler with one that deals magic damage equal to its ATK.
 */
using UnityEngine;
public class PureAttack : ISkill
{
    public PureAttack()
    {
    }

    public override void Set(ICharacter own)
    {
        own.OnAttack -= own.NormalAttack;
        own.OnAttack += Attack;
    }

    void Attack(ICharacter self, ICharacter target)
    {
        target.TakeMagicDamage(self.ATK);
    }

}
