/*
 * Makes its enemy react to the other enemies. Once it has entered the stage, it listens to the
 * EnemyController's enter and death events. Just before it dies, it unsubscribes from both.
 */
using UnityEngine;
public class HJHW : ISkill
{
    IEnemy enemy;
    public HJHW()
    {
    }

    public override void Set(ICharacter own)
    {
        enemy = own as IEnemy;
        enemy.BeforeDead += OnOwnDead;
        enemy.AfterEnterStage += AfterEnterStage;
    }

    private void AfterEnterStage(IEnemy own)
    {
        EnemyController enemyController = GameFacade.Instance.GetEnemyController();
        enemyController.OnEnemyDeadEvent += OnEnemyDead;
        enemyController.OnEnemyEnterEvent += OnEnemeyEnter;

    }

    /// <summary>
    /// Each entering enemy adds 1 attack and 1 max HP; each death removes 2 of both.
    /// </summary>
    private void OnEnemeyEnter()
    {
        enemy.PlusAttack(1);
        enemy.PlusMaxHP(1);
        GameFacade.Instance.GetAnim(AnimType.ArrowUp,enemy.Pos);
        enemy.UpdateShow();

    }

    private void OnEnemyDead()
    {
        enemy.MinusAttack(2);
        enemy.MinusMaxHP(2);
        GameFacade.Instance.GetAnim(AnimType.ArrowDown, enemy.Pos);
        enemy.UpdateShow();
    }

    /// <summary>
    /// Unsubscribing here stops a dead enemy from still being changed by later events; the handler
    /// then returns true.
    /// </summary>
    private bool OnOwnDead(ICharacter own)
    {
        EnemyController enemyController = GameFacade.Instance.GetEnemyController();
        enemyController.OnEnemyEnterEvent -= OnEnemeyEnter;
        enemyController.OnEnemyDeadEvent -= OnEnemyDead;

        return true;
    }
}
