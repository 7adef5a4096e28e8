/*
 * An enemy with five idle frame names whose description shows only on the first entry ever,
 * tracked per class in the static hasIntroduce and persisted through SaveHalper under attr.Name.
 */
using UnityEngine;

public class Orge : IEnemy
{
    static bool hasIntroduce;
    public Orge()
    {
        idleStringName = new string[] { "Orge", "Orge1", "Orge2", "Orge3", "Orge"};
    }

    protected override bool HasIntroduce 
    {
        get{
            if(!hasIntroduce)
            {
                hasIntroduce = SaveHalper.Load(attr.Name);
                if(hasIntroduce)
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
