/*
 * A player skill that, when used, asks the enemy controller to ShowTwoEnemySign.
 */
using UnityEngine;

public class DogSmell : PlayerSkillItem
{
    public DogSmell(Player player)
    {
        this.player = player;
        Name = "嗅觉灵敏";
        sprite = DataController.GetSprite(Name);
        Level = 1;
        Des = "ZJJN3";
        Active = true;
    }

    public override void Use()
    {
        GameFacade.Instance.GetEnemyController().ShowTwoEnemySign();
    }
}
