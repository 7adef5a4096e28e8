/*
 * An enemy that attaches a WitchDoctor to itself at construction and shows its description only on
 * its first entry ever.
 */
using UnityEngine;

public class SnakeWizard : IEnemy
{
    static bool hasIntroduce;
    public SnakeWizard()
    {
        WitchDoctor witchDoctor = new WitchDoctor();
        witchDoctor.Set(this);
        idleStringName = new string[] { "SnakeWizard", "SnakeWizard1", "SnakeWizard2", "SnakeWizard3", "SnakeWizard" };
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
