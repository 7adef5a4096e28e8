/*
 * When its owner dies, spawns EnemyID enemies: one on the owner's own tile, then up to Num-1 more
 * on nearby tiles.
 */
using UnityEngine;
public class Breed : ISkill
{
    int EnemyID;
    int Num;
    public Breed(int ID,int Num)
    {
        EnemyID = ID;
        this.Num = Num;
    }

    public override void Set(ICharacter own)
    {
        own.AfterDead += AfterDead;
    }
    public void AfterDead(ICharacter own)
    {
        IEnemy enemy = own as IEnemy;
        GroundItem groundItem = enemy.grid.groundItem;
        groundItem.CreateEnemy(EnemyID);


        if (Num <= 1)
        {
            return;
        }


        // With Num 3 this tries two neighbors; a null neighbor skips that spawn, so fewer enemies
        // may appear.
        for (int i=1;i< Num; i++)
        {
            GroundItem groundItem1 = groundItem.GetNearGroundItem();
            if (groundItem1 != null)
            {
                groundItem1.CreateEnemy(EnemyID);

            }

        }

    }

}
