/*
 * A player skill that, when used, plays the cure animation at the player's position, plays a sound
 * and restores 7 HP through the player's RecoveryHP.
 */
using UnityEngine;

public class CatCure : PlayerSkillItem
{
    public CatCure(Player player)
    {
        this.player = player;
        Name = "恢复";
        sprite = DataController.GetSprite(Name);
        Level = 1;
        Des = "ZJJN1";
        Active = true;
    }

    public override void Use()
    {
        GameFacade.Instance.GetAnim(AnimType.Cure, player.Pos);
        GameFacade.Instance.PlaySound("治疗");
        player.RecoveryHP(7);
    }
}
