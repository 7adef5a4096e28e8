/*
 * Three-round debuff that lowers attack by 2 and deals 3 magic damage on each update. It shares
 * the PoisonBuff name and sprite.
 */
using UnityEngine;

public class Erosion:IBuff
{
    public Erosion(ICharacter character)
    {
        this.character = character;
        this.Name = "PoisonBuff";
        sprite = DataController.GetSprite(Name);
        RoundNumMax = 3;
        RoundNum = RoundNumMax;
    }

    public override void OnGetBuff()
    {
        base.OnGetBuff();
        character.MinusAttack(2);
    }
    public override void RemoveBuff()
    {
        character.PlusAttack(2);
        base.RemoveBuff();
    }
    public override void UpdateBuff()
    {
        // Damage comes before the countdown, so the three updates deal 9 in total before the buff
        // is removed.
        character.TakeMagicDamage(3);
        base.UpdateBuff();
    }
}
