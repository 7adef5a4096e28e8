/*
 * The isPlus flag links the two handlers. Enter sets it only when it doubles attack.
 * AfterPlayerAction then removes half of the current attack once more than 17 blocks are open, and
 * clears the flag.
 */
using UnityEngine;
public class NightAssault : ISkill
{
    /// <summary>
    /// 夜袭
    /// 敌人进场时若已开启的方块数量不大于17，进入夜袭状态，攻击力翻倍。处于该状态(夜袭状态)时，若已开启的方块数量大于17打破夜袭状态，攻击力减少50%
    /// </summary>
    bool isPlus = false;
    public NightAssault()
    {
    }

    public override void Set(ICharacter own)
    {
        IEnemy enemy = own as IEnemy;
        enemy.AfterEnterStage += Enter;
        enemy.AfterPlayerAction += AfterPlayerAction;


    }

    public void Enter(IEnemy enemy)
    {
        if (GameFacade.Instance.GetCurOpenBlockCount() > 17)
        {
            isPlus = false;
        }
        else
        {
            // Adding the current ATK doubles it, so 6 becomes 12.
            enemy.PlusAttack(enemy.ATK);
            GameFacade.Instance.GetAnim(AnimType.ArrowUp, enemy.Pos);
            isPlus = true;
            enemy.grid.UpdateShow();

        }


    }

    public void AfterPlayerAction(ICharacter own)
    {
        // Only a doubled enemy can lose the bonus, and isPlus is cleared once it does, so the
        // halving happens at most once per entry.
        if (!isPlus)
        {
            return;
        }



        if (GameFacade.Instance.GetCurOpenBlockCount() > 17)
        {
            // Halving uses the current ATK with integer division, so 12 drops by 6 to 6.
            own.MinusAttack(own.ATK / 2);
            GameFacade.Instance.GetAnim(AnimType.ArrowDown, own.Pos);
            isPlus = false;
            IEnemy enemy = own as IEnemy;
            enemy.grid.UpdateShow();
        }


    }
}
