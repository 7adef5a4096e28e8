/*
 * A self-destruct skill that counts the player's actions, with roundNum starting at 3.
 */
using UnityEngine;
public class BoomSelf : ISkill
{
    int roundNum = 3;
    public BoomSelf()
    {
    }

    public override void Set(ICharacter own)
    {
        own.AfterPlayerAction += AfterPlayerAction;
    }

    public void AfterPlayerAction(ICharacter own)
    {
        roundNum--;
        // On the third action the player takes 10 magic damage, with a screen shake, a sound and a
        // Boom anim, then the owner dies.
        if (roundNum <= 0)
        {
            GameFacade.Instance.player.TakeMagicDamage(10);
            GameFacade.Instance.ShakeGame();
            GameFacade.Instance.PlaySound("史莱姆爆炸");
            GameFacade.Instance.GetAnim(AnimType.Boom, own.Pos);

            own.Dead();

        }
    }
}
