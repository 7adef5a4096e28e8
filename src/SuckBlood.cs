/*
 * Each time its owner hits a target, heals the owner by half its ATK, rounded down.
 */
using UnityEngine;
public class SuckBlood : ISkill
{
    public SuckBlood()
    {
    }

    public override void Set(ICharacter own)
    {
        own.OnHitTarget += OnHitTarget;
    }
    public void OnHitTarget(ICharacter own)
    {
        own.RecoveryHP(own.ATK/2);
    }
}
