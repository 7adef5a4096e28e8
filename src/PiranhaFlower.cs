/*
 * An enemy with the once-only introduction rule that reacts to skills by name in TakeSkill.
 */
using UnityEngine;

public class PiranhaFlower : IEnemy
{
    static bool hasIntroduce;
    public PiranhaFlower()
    {
        idleStringName = new string[] { "PiranhaFlower", "PiranhaFlower1", "PiranhaFlower2", "PiranhaFlower3", "PiranhaFlower"};
    }

    protected override bool HasIntroduce
    {
        get
        {
            if (!hasIntroduce)
            {
                // Once a load returns true or the first introduction is saved, the flag stays true
                // for the session and SaveHalper is not read again.
                hasIntroduce = SaveHalper.Load(attr.Name);
                if (hasIntroduce)
                {
                    return true;
                }
                else
                {
                    hasIntroduce = true;
                    SaveHalper.Save(attr.Name, true);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// base.TakeSkill already applies damage as magic damage; a skill named FireBall then adds 999
    /// magic damage, while any other skill applies damage a second time, so 4 becomes 8 in total.
    /// </summary>
    public override void TakeSkill(int damage, string skillName)
    {
        base.TakeSkill(damage, skillName);

        if (skillName == "FireBall")
        {
            TakeMagicDamage(999);
        }
        else
        {
            base.TakeMagicDamage(damage);
        }
    }
}
