/*
 * Three-round sleep on an enemy that sets isDizziness, calls UnlockNearBlock on its grid's
 * groundItem, and ends early when the enemy takes damage.
 */
using UnityEngine;

public class Sleep:IBuff
{
    public Sleep(ICharacter character)
    {
        this.character = character;
        this.Name = "SleepBuff";
        sprite = DataController.GetSprite(Name);
        RoundNumMax = 3;
        RoundNum = RoundNumMax;
    }

    public override void OnGetBuff()
    {
        base.OnGetBuff();
        IEnemy enemy = character as IEnemy;
        enemy.isDizziness = true;
        character.AfterTakeDamage+=AfterTakeDamage;
        enemy.grid.groundItem.UnlockNearBlock();
    }
    public override void RemoveBuff()
    {
        IEnemy enemy = character as IEnemy;
        enemy.isDizziness = false;
        enemy.grid.groundItem.LockNearBlock();
        // Unsubscribing here stops a later hit from calling this handler again once the buff is
        // gone.
        character.AfterTakeDamage-=AfterTakeDamage;
        base.RemoveBuff();
    }

    void AfterTakeDamage(ICharacter own, ICharacter target)
    {
        // Removing the buff first clears isDizziness and relocks the nearby blocks before the
        // woken enemy attacks its player.
        RemoveBuff();
        IEnemy enemy = own as IEnemy;
        enemy.Attack(enemy.player);
    }
}
