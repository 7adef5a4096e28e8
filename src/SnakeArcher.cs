/*
 * An enemy with five idle frame names and the once-only introduction rule and no extra behaviour
 * of its own.
 */
using UnityEngine;

public class SnakeArcher : IEnemy
{
    static bool hasIntroduce;
    public SnakeArcher()
    {
        idleStringName = new string[] { "SnakeArcher", "SnakeArcher1", "SnakeArcher2", "SnakeArcher3", "SnakeArcher" };
    }

    protected override bool HasIntroduce
    {
        get
        {
            // The first read that finds nothing saved returns false and stores true under
            // attr.Name, so later entries skip the description.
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
