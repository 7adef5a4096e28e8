/*
 * A player skill that lets the player pick a ground tile; OverGround, the selection callback,
 * opens the tile and then either kills an enemy on it or grants one coin.
 */
using UnityEngine;

public class RabbitArrow : PlayerSkillItem
{
    public RabbitArrow(Player player)
    {
        this.player = player;
        Name = "毁灭箭";
        sprite = DataController.GetSprite(Name);
        Level = 1;
        Des = "ZJJN6";
        Active = true;
    }

    public override void Use()
    {
        GameFacade.Instance.StartSelectTarget(OverGround);
    }

    void OverGround(GroundItem item)
    {
        // A Black tile ends the callback before EatMeat or any effect; any other tile not yet Open
        // is force-opened.
        if (item.State == GroundState.Black)
        {
            return;
        }
        if (item.State != GroundState.Open)
            item.StrongOpen(true);
        GameFacade.Instance.EatMeat();
        GameFacade.Instance.GetAnim(AnimType.DestroyArrow, item.transform.position);
        // Only a tile holding an EnemyGrid kills its enemy with 999 magic damage; an empty tile or
        // one holding something else gives one coin.
        if (!item.Emtpy && item.Vessel.GetComponent<EnemyGrid>())
        {
            EnemyGrid grid = item.Vessel.GetComponent<EnemyGrid>();
            grid.enemy.TakeMagicDamage(999);
        }
        else
        {
            GoldController.Instance.PlusCoin(1,false);
            GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("coin") + "+" + 1, item.transform.position, Color.white);
        }
    }
}
