/*
 * Permanent debuff that removes 2 attack and 2 max HP until RemoveBuff gives them back.
 */
using UnityEngine;

public class Curse : IBuff {
    public Curse(ICharacter character) {
        this.character = character;
        this.Name = "CurseBuff";
        sprite = DataController.GetSprite(Name);
        // A RoundNumMax of -1 makes IBuff.UpdateBuff skip the countdown and makes ResetRound do
        // nothing.
        this.RoundNumMax = -1;
        this.RoundNum = -1;
    }

    public override void OnGetBuff()
    {
        base.OnGetBuff();
        character.MinusAttack(2);
        character.MinusMaxHP(2);
    }

    public override void RemoveBuff()
    {
        base.RemoveBuff();
        character.PlusAttack(2);
        character.PlusMaxHP(2);
    }
}
