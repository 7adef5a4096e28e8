/*
 * An enemy that attaches a PoisonAttack to itself at construction and shows its description only
 * on its first entry ever.
 */
using UnityEngine;

public class Spider : IEnemy
{
    static bool hasIntroduce;
    public Spider()
    {
        idleStringName = new string[] { "Spider", "Spider1", "Spider2", "Spider1", "Spider" };
        PoisonAttack poisonAttack = new PoisonAttack();
        poisonAttack.Set(this);
    }

    protected override bool HasIntroduce
    {
        get
        {
            // The first read that finds nothing saved returns false and stores true under
            // attr.Name, so every later entry, in this session or another, skips the description.
            if (!hasIntroduce)
            {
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
}
