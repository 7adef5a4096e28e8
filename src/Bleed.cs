/*
 * Two-round bleed that plays a blood animation when it is created and deals 1 magic damage on each
 * update.
 */
using UnityEngine;

public class Bleed : IBuff {
    public Bleed(ICharacter character) {
        this.character = character;
        this.Name = "BleedBuff";
        this.RoundNumMax = 2;
        this.RoundNum = RoundNumMax;
        sprite = DataController.GetSprite(Name);
        GameFacade.Instance.GetAnim(AnimType.Blood, character.Pos);
    }


    public override void UpdateBuff()
    {
        // The base runs first, so on the last round the buff is removed and the damage still
        // lands.
        base.UpdateBuff();
        character.TakeMagicDamage(1);
    }
}
