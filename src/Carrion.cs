/*
 * Whenever the enemy-dead event fires on its owner, the owner gains 5 max HP, shows an ArrowUp
 * anim and refreshes its grid.
 */
using UnityEngine;
public class Carrion : ISkill
{
    public Carrion()
    {
    }

    public override void Set(ICharacter own)
    {
        own.OnEnemyDeadEvent += OnEnemyDead;
    }

    private void OnEnemyDead(ICharacter own)
    {
        own.PlusMaxHP(5);
        IEnemy enemy = own as IEnemy;
        GameFacade.Instance.GetAnim(AnimType.ArrowUp, own.Pos);
        enemy.grid.UpdateShow();
    }
}
