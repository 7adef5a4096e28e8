/*
 * A player skill whose effect equals its level, 0 to 10. At level L the upgrade costs 100 times
 * L+1 gold, so level 3 costs 400.
 */
using UnityEngine;
public class PlayerArmorAttack : PlayerSkillItem
{
    public PlayerArmorAttack(Player player)
    {
        this.player = player;
        Name = "战斗体魄";
        sprite = DataController.GetSprite(Name);
        Level = 0;
        Des = "ZJJN9";
        EffecfValueArray = new int[]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 ,10 };
        UpgradeGoldeArray = new int[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
        Active = false;

    }
}
