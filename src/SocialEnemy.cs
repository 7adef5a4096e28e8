/*
 * Reports its enemy to EnemyController.SameEnterOrDead after the enemy enters the stage and again
 * after it dies, passing the same enemy both times.
 */
using UnityEngine;
public class SocialEnemy : ISkill
{
    public SocialEnemy()
    {
    }

    public override void Set(ICharacter own)
    {
        IEnemy enemy = own as IEnemy;
        enemy.AfterEnterStage += AfterEnter;
        enemy.AfterDead += AfterDead;

    }

    public void AfterEnter(IEnemy own)
    {
        GameFacade.Instance.GetEnemyController().SameEnterOrDead(own);
    }
    public void AfterDead(ICharacter own)
    {
        GameFacade.Instance.GetEnemyController().SameEnterOrDead(own as IEnemy);
    }
}
