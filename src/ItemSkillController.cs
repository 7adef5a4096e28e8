using System;

/// <summary>
/// The usable items' effects. Each public method takes the item, does its effect and then uses
/// one of the item up; item.Skills[0] names the method.
/// </summary>
public class ItemSkillController
{
    public void UseItem(KnapsackItem item)
    {
        ReflectionHelper.CallMethodByName(this, item.Skills[0], new object[] { item });
    }

    public void Potion(KnapsackItem item)
    {
        GameFacade.Instance.player.RecoveryHP(10);
        GameFacade.Instance.UseItem(item);
    }

    public void Food(KnapsackItem item)
    {
        GameFacade.Instance.GetMeat(2);
        GameFacade.Instance.UseItem(item);
    }

    public void FireBall(KnapsackItem item)
    {
        SelectEnemy(item, enemy =>
        {
            enemy.TakeSkill(8, "FireBall");
            enemy.PutBuff(new Firing(enemy));
        });
    }

    public void FallingStone(KnapsackItem item)
    {
        SelectEnemy(item, enemy => enemy.TakeSkill(8, "FallingStone"));
    }

    public void StunBomb(KnapsackItem item)
    {
        SelectEnemy(item, enemy => enemy.PutBuff(new Dizziness(enemy)));
    }

    public void SleepPowder(KnapsackItem item)
    {
        SelectEnemy(item, enemy => enemy.PutBuff(new Sleep(enemy)));
    }

    public void Acid(KnapsackItem item)
    {
        SelectEnemy(item, enemy => enemy.PutBuff(new Erosion(enemy)));
    }

    public void ArmorKit(KnapsackItem item)
    {
        GameFacade.Instance.player.PlusArmor(10);
        GameFacade.Instance.UseItem(item);
    }

    public void RageDrink(KnapsackItem item)
    {
        Player player = GameFacade.Instance.player;
        player.PutBuff(new Aggressive(player));
        GameFacade.Instance.UseItem(item);
    }

    public void Antidote(KnapsackItem item)
    {
        GameFacade.Instance.player.CleanBuff(false);
        GameFacade.Instance.UseItem(item);
    }

    /// <summary>
    /// The effect runs on the enemy of the picked tile, and the item is used up, only when an open
    /// tile with an enemy is picked.
    /// </summary>
    void SelectEnemy(KnapsackItem item, Action<IEnemy> effect)
    {
        GameFacade.Instance.StartSelectTarget(ground =>
        {
            if (ground.State != GroundState.Open || ground.Emtpy)
            {
                return;
            }
            EnemyGrid grid = ground.Vessel.GetComponent<EnemyGrid>();
            if (grid == null)
            {
                return;
            }
            effect(grid.enemy);
            GameFacade.Instance.UseItem(item);
        });
    }
}
