/*
 * Registers its enemy with EnemyController.AddTank when it enters the stage and removes it with
 * RemoveTank just before death, then returns true.
 */
using UnityEngine;
public class Tank : ISkill
{
    public Tank()
    {
    }

    public override void Set(ICharacter own)
    {
        IEnemy enemy = own as IEnemy;
        enemy.BeforeDead += BeforeDead;
        enemy.AfterEnterStage += Enter;
    }

    public void Enter(IEnemy enemy)
    {
       GameFacade.Instance.GetEnemyController().AddTank(enemy);


    }
    public bool BeforeDead(ICharacter own)
    {
        GameFacade.Instance.GetEnemyController().RemoveTank(own as IEnemy);
        return true;

    }
}
