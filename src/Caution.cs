/*
 * Ten-round buff giving +3 attack and +5 max HP, with arrow animations and a display refresh when
 * it is gained and when it is removed.
 */
using UnityEngine;

public class Caution:IBuff
{
    public Caution(ICharacter character)
    {
        this.character = character;
        this.Name = "CautionBuff";
        sprite = DataController.GetSprite(Name);
        RoundNumMax = 10;
        RoundNum = RoundNumMax;
    }

    public override void OnGetBuff()
    {
        character.PlusAttack(3);
        character.PlusMaxHP(5);
        base.OnGetBuff();
        GameFacade.Instance.GetAnim(AnimType.ArrowUp, character.Pos);
        character.UpdateShow();
    }
    /// <summary>
    /// Takes away exactly the amounts added in OnGetBuff, so the stats return to their previous
    /// values.
    /// </summary>
    public override void RemoveBuff()
    {
        character.MinusAttack(3);
        character.MinusMaxHP(5);
        base.RemoveBuff();
        GameFacade.Instance.GetAnim(AnimType.ArrowDown, character.Pos);
        character.UpdateShow();
    }
}
