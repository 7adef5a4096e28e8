/*
 * Enemy that takes no HP from magic damage, except from the FallingStone skill, which deals 999
 * and so is lethal at any HP up to 999. It keeps a saved introduction flag like the other enemies.
 */
using UnityEngine;
using DG.Tweening;

//抵抗魔法伤害
public class EarthElement : IEnemy {
    static bool hasIntroduce = false;
    protected override bool HasIntroduce{
        get{
            if (!hasIntroduce)
            {
                hasIntroduce = SaveHalper.Load(attr.Name);
                if (hasIntroduce == true)
                {
                    return true;
                }
                hasIntroduce = true;
                SaveHalper.Save(attr.Name, true);
                return false;
            }
            return true;
        }
    }

    public EarthElement()
    {
        idleStringName = new string[5] { "EarthElement", "EarthElement1", "EarthElement2", "EarthElement3", "EarthElement" };
    }

    /// <summary>
    /// Passes 0, so magic hits still go through the base handling but remove no HP.
    /// </summary>
    public override void TakeMagicDamage(int damage)
    {
        base.TakeMagicDamage(0);
    }

    public override void TakeSkill(int damage, string skillName)
    {
        if(skillName== "FallingStone")
        {
            // Calls the base method directly, because this class's own TakeMagicDamage would turn
            // the 999 into 0.
            base.TakeMagicDamage(999);
        }
        else
        {
            base.TakeMagicDamage(0);
        }
    }
}
