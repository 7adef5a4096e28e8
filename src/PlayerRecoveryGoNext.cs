/*
 * Hooks the player's next-stage event in its constructor. At each stage change it heals the player
 * by three times the skill level, so level 0 heals nothing.
 */
using UnityEngine;
public class PlayerRecoveryGoNext : PlayerSkillItem
{
    public PlayerRecoveryGoNext(Player player)
    {
        this.player = player;
        Name = "游侠";
        sprite = DataController.GetSprite(Name);
        Level = 0;
        Des = "ZJJN10";
        EffecfValueArray = new int[]{ 0, 3, 6, 9, 12, 15, 18, 21,24, 27, 30 };
        UpgradeGoldeArray = new int[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
        Active = false;
        player.OnEnterNextStageEvent += OnEnterNextStage;

    }
    private void OnEnterNextStage(Player player)
    {
        player.RecoveryHP(GetValue);

    }
}
