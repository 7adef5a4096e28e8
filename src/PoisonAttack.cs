/*
 * After each attack, puts a new Poison buff on the target, passing the target cast to Player.
 */
using UnityEngine;
public class PoisonAttack : ISkill
{
    public PoisonAttack()
    {
    }

    public override void Set(ICharacter own)
    {
        own.AfterAttack += AfterAttack;
    }
    public void AfterAttack(ICharacter own,ICharacter target)
    {
        target.PutBuff(new Poison(target as Player));
    }
}
