/*
 * Three-round debuff dealing 2 magic damage per update, 6 in total before the countdown removes
 * it.
 */
using UnityEngine;

public class Firing:IBuff
{
    public Firing(ICharacter character)
    {
        this.character = character;
        this.Name = "FiringBuff";
        sprite = DataController.GetSprite(Name);
        RoundNumMax = 3;
        RoundNum = RoundNumMax;
    }
    public override void UpdateBuff()
    {
        character.TakeMagicDamage(2);
        base.UpdateBuff();
    }
}
