/*
 * An enemy that attaches a BoomSelf to itself at construction, before its five idle frame names
 * are set.
 */
using UnityEngine;

public class SlimeBoom : IEnemy
{
    static bool hasIntroduce;

    public SlimeBoom()
    {
        BoomSelf boom = new BoomSelf();
        boom.Set(this);
        idleStringName = new string[] { "SlimeBoom1", "SlimeBoom2", "SlimeBoom3", "SlimeBoom1", "SlimeBoom" };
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
