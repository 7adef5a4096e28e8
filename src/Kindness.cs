/*
 * Permanent positive buff that restores 1 HP on every update.
 */
using UnityEngine;
public class Kindness :IBuff
{
    public Kindness(ICharacter character)
    {
        this.character = character;
        this.Name = "KindnessBuff";
        this.RoundNumMax = -1;
        this.RoundNum = -1;
        Negativ = false;
        sprite = DataController.GetSprite(Name);
    }

    public override void UpdateBuff()
    {
        // A RoundNumMax of -1 means the base never removes this buff, so the healing goes on every
        // round.
        base.UpdateBuff();
        character.RecoveryHP(1);
    }
}
