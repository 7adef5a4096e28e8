/*
 * After each attack its owner makes, puts a new Bleed buff on the attacked target.
 */
using UnityEngine;
public class BleedAttack : ISkill
{
    public BleedAttack()
    {
    }

    public override void Set(ICharacter own)
    {
        own.AfterAttack += AfterAttack;
    }

    public void AfterAttack(ICharacter own, ICharacter target)
    {
        target.PutBuff(new Bleed(target));
    }
}
