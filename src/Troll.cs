/*
 * An enemy that attaches a Hyper to itself at construction and shows its description only on its
 * first entry ever.
 */
using UnityEngine;

public class Troll : IEnemy
{
    static bool hasIntroduce;
    public Troll()
    {
        idleStringName = new string[] { "Troll", "Troll1", "Troll2", "Troll3", "Troll" };
        Hyper hyper = new Hyper();
        hyper.Set(this);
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
