/*
 * An enemy that attaches a PoisonAttack to itself at construction and shows its description only
 * on its first entry ever.
 */
using UnityEngine;

public class SnakeWarrior : IEnemy
{
    static bool hasIntroduce;

    public SnakeWarrior()
    {
        PoisonAttack poisonAttack = new PoisonAttack();
        poisonAttack.Set(this);
        idleStringName = new string[] { "SnakeWarrior", "SnakeWarrior1", "SnakeWarrior2", "SnakeWarrior3", "SnakeWarrior" };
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
