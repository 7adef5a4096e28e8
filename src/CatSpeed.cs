/*
 * A player skill that starts at level 0 and inactive; its effect rises 0, 5, 10, 15 by level, and
 * upgrades cost 50, 100, 150 gold.
 */
using UnityEngine;
public class CatSpeed : PlayerSkillItem
{
    public CatSpeed(Player player)
    {
        this.player = player;
        Name = "技能：敏捷";
        sprite = DataController.GetSprite(Name);
        Level = 0;
        Des = "ZJJN5";
        EffecfValueArray = new int[]{ 0, 5, 10, 15};
        UpgradeGoldeArray = new int[] { 50, 100, 150};
        Active = false;

    }

    public override void OnUpGrade()
    {
    }
}
