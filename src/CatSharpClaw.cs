/*
 * An active hero skill: using it eats a meat, gives the player the Aggressive buff and plays the
 * knife-light animation at the player's position.
 */
using UnityEngine;

public class CatSharpClaw : PlayerSkillItem
{
    public CatSharpClaw(Player player)
    {
        this.player = player;
        Name = "利爪";
        sprite = DataController.GetSprite(Name);
        Level = 1;
        Des = "ZJJN2";
        Active = true;
    }

    public override void Use()
    {
        GameFacade.Instance.EatMeat();
        player.PutBuff(new Aggressive(player));
        GameFacade.Instance.GetAnim(AnimType.KnifeLight, player.Pos);
    }
}
