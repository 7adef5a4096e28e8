/*
 * On entry, records how many blocks are open and starts watching player actions. Each action that
 * changed that count costs the enemy 2 HP and 5 dodge.
 */
using UnityEngine;
public class Nocturnal : ISkill
{
    int startBlockCount;
    public Nocturnal()
    {
    }

    public override void Set(ICharacter own)
    {
        IEnemy enemy = own as IEnemy;
        enemy.BeforeEnterStage += Enter;
    }

    public void Enter(IEnemy enemy)
    {
        startBlockCount = GameFacade.Instance.GetCurOpenBlockCount();
        enemy.AfterPlayerAction += AfterAction;

    }

    public void AfterAction(ICharacter own)
    {
        // At 2 HP or less the drain stops, so an enemy at 3 HP falls to 1 and then stays there.
        if(own.HP <= 2)
        {
            return;
        }

        if (startBlockCount != GameFacade.Instance.GetCurOpenBlockCount())
        {
            startBlockCount = GameFacade.Instance.GetCurOpenBlockCount();
            own.MinusHP(2);
            GameFacade.Instance.GetAnim(AnimType.ArrowDown, own.Pos);
            own.MinusDodge(5);
            own.UpdateShow();
        }
        

    }
}
