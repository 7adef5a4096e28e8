/*
 * Just before its owner dies, eats meat twice through GameFacade, then returns true.
 */
using UnityEngine;
public class Anorexia : ISkill
{
    public Anorexia()
    {
    }

    public override void Set(ICharacter own)
    {
        own.BeforeDead += OnDead;
    }

    private bool OnDead(ICharacter own)
    {
        GameFacade.Instance.EatMeat();
        GameFacade.Instance.EatMeat();

        return true;

    }
}
