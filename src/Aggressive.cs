/*
 * A positive buff lasting ten rounds that raises a Player's attack by 5 while active, and
 * refreshes the player attribute display both when it is gained and when it is removed.
 */
using UnityEngine;

public class Aggressive : IBuff
{
    public Aggressive(Player character) 
    {
        this.character = character;
        this.Name = "AggressiveBuff";
        this.RoundNumMax = 10;
        this.RoundNum = RoundNumMax;
        sprite = DataController.GetSprite(Name);
        Negativ = false;
    }

    public override void OnGetBuff()
    {
        base.OnGetBuff();
        // The cast assumes the owner is a Player, which is the only type the constructor accepts.
        Player player = character as Player;
        player.PlusAttack(5);
        GameFacade.Instance.ShowPlayerAttr();
    }

    public override void RemoveBuff()
    {
        Player player = character as Player;
        player.MinusAttack(5);
        GameFacade.Instance.ShowPlayerAttr();
        base.RemoveBuff();
    }
}
