/*
 * An aura that grants +2 attack and +5 max HP. Before entering, it applies Action to every enemy.
 * After entering, it registers Action with the EnemyController. Before dying, it removes Action
 * again.
 */
using UnityEngine;
public class Hyper : ISkill
{
    public Hyper()
    {
    }

    public override void Set(ICharacter own)
    {
        IEnemy enemy = own as IEnemy;
        enemy.BeforeEnterStage += BeforeEnter;
        enemy.AfterEnterStage += PutBuff;
        enemy.BeforeDead += BeforeDead;

    }

    public void PutBuff(IEnemy enemy)
    {
        GameFacade.Instance.GetEnemyController().AddAction(Action);
    }

    public void BeforeEnter(IEnemy enemy)
    {
        GameFacade.Instance.GetEnemyController().DoActionToAllEnemy(Action);


    }
    public bool BeforeDead(ICharacter own)
    {
        // ReAction is passed along with Action because it subtracts exactly what Action added, so
        // the two stay symmetric.
        GameFacade.Instance.GetEnemyController().RemoveAction(Action, ReAction);


        return true;

    }

    public void Action(IEnemy enemy)
    {
        enemy.PlusAttack(2);
        enemy.PlusMaxHP(5);
        GameFacade.Instance.GetAnim(AnimType.ArrowUp, enemy.Pos);
        enemy.grid.UpdateShow();
    }

    public void ReAction(IEnemy enemy)
    {
        enemy.MinusAttack(2);
        enemy.MinusMaxHP(5);
        GameFacade.Instance.GetAnim(AnimType.ArrowDown, enemy.Pos);
        enemy.grid.UpdateShow();

    }
}
