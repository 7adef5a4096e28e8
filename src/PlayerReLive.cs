/*
 * Hooks the player's BeforeDead in its constructor to give a chance of surviving death that grows
 * by 5 with each level.
 */
using UnityEngine;

public class PlayerReLive : PlayerSkillItem
{
    public PlayerReLive(Player player)
    {
        this.player = player;
        Name = "九命猫";
        sprite = DataController.GetSprite(Name);
        Level = 0;
        Des = "ZJJN8";
        EffecfValueArray = new int[]{ 0, 5, 10, 15, 20, 25, 30, 35 ,40 , 45, 50 };
        UpgradeGoldeArray = new int[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
        Active = false;
        player.BeforeDead += OnDead;

    }

    public bool OnDead(ICharacter character)
    {
        // The int Random.Range gives 0 to 98. At level 2 GetValue is 10, so 10 of the 99 rolls
        // heal the player by HP+1 and return false.
        int chanceToLive = Random.Range(0, 99);
        if (chanceToLive < GetValue)
        {
            int hp = player.HP;
            player.RecoveryHPNoMessage(hp+1);
            return false;
        }
        return true;

    }
}
