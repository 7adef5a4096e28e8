/*
 * A player skill whose effect is ten times its level, 0 to 100. Upgrading from level L costs 100
 * times L+1 gold, so level 4 shows 40 and costs 500.
 */
using UnityEngine;
public class PlayerMortalWound : PlayerSkillItem
{
    public PlayerMortalWound(Player player)
    {
        this.player = player;
        Name = "致命创伤";
        sprite = DataController.GetSprite(Name);
        Level = 0;
        Des = "ZJJN7";
        EffecfValueArray = new int[]{ 0, 10, 20, 30,40, 50, 60, 70,80, 90, 100 };
        UpgradeGoldeArray = new int[] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
        Active = false;

    }
}
