/*
 * Once, when damage leaves its owner under 20% HP, doubles its attack and shows a Rage anim; isGet
 * blocks any repeat.
 */
using UnityEngine;
public class Rage : ISkill
{
    bool isGet;
    public Rage()
    {
    }

    public override void Set(ICharacter own)
    {
        own.AfterTakeDamage += AfterTakeDamage;
    }
    public void AfterTakeDamage(ICharacter own, ICharacter target)
    {
        if (isGet)
        {
            return;
        }

        // The float cast avoids integer division, so 3/20 gives 0.15 and triggers the rage.
        if ((float)own.HP / own.HPMAX < 0.2f)
        {
            GameFacade.Instance.GetAnim(AnimType.Rage, own.Pos);
            own.PlusAttack(own.ATK);
            isGet = true;
        }
    }
}
