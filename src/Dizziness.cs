/*
 * One-round debuff on an enemy that sets isDizziness while it is active and clears it on removal.
 */
using UnityEngine;

public class Dizziness : IBuff
{
    public Dizziness(IEnemy enemy)
    {
        this.character = enemy;
        this.Name = "DizzinessBuff";
        sprite = DataController.GetSprite(Name);
        // With one round, the first UpdateBuff counts RoundNum down to 0 and removes the buff.
        RoundNumMax = 1;
        RoundNum = RoundNumMax;
    }

    public override void OnGetBuff()
    {
        base.OnGetBuff();
        IEnemy enemy = character as IEnemy;
        enemy.isDizziness = true;
    }

    public override void RemoveBuff()
    {
        IEnemy enemy = character as IEnemy;
        enemy.isDizziness = false;
        base.RemoveBuff();
    }
}
