/*
 * Two-round debuff that blocks healing and deals 2 magic damage per update. It hooks the owner's
 * BeforeRecoveryHP when gained and unhooks it when removed.
 */
using UnityEngine;

public class Poison : IBuff {
    public Poison(ICharacter character) {
        this.character = character;
        this.Name = "PoisonBuff";
        this.RoundNumMax = 2;
        this.RoundNum = RoundNumMax;
        sprite = DataController.GetSprite(Name);
    }

    public override void OnGetBuff()
    {
        base.OnGetBuff();
        character.BeforeRecoveryHP+=BeforeRecoveryHP;
        GameFacade.Instance.GetAnim(AnimType.Poison, character.Pos);
    }

    public override void RemoveBuff()
    {
        Player player = character as Player;
        player.BeforeRecoveryHP -= BeforeRecoveryHP;
        base.RemoveBuff();
    }

    public override void UpdateBuff()
    {
        // The base runs first, so the second update removes the buff and still deals its 2 damage.
        base.UpdateBuff();
        character.TakeMagicDamage(2);
    }

    /// <summary>
    /// Setting the ref amount to zero means any healing attempted while poisoned restores nothing.
    /// </summary>
    void BeforeRecoveryHP(ref int recoveryNum, ICharacter player)
    {
        recoveryNum = 0;
    }
}
