/*
 * A Dog skill that sets isEndure on the Dog, plays a shield animation and calls EatMeat; the Dog
 * clears the flag on its next normal hit.
 */
using UnityEngine;

public class Endure : PlayerSkillItem
{
    public Endure(Player player)
    {
        this.player = player;
        Name = "忍耐";
        sprite = DataController.GetSprite(Name);
        Level = 1;
        Des = "ZJJN4";
        Active = true;
    }

    public override void Use()
    {
		Dog dog = player as Dog;
		dog.isEndure = true;
		
        GameFacade.Instance.GetAnim(AnimType.Shield, player.Pos);
        GameFacade.Instance.EatMeat();
    }
}
