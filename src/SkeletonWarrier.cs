/*
 * An enemy with five idle frame names, the second name repeated to return to the start, whose
 * description shows only on its first entry ever across sessions.
 */
using UnityEngine;

public class SkeletonWarrier : IEnemy
{
    static bool hasIntroduce;
    public SkeletonWarrier()
    {
        idleStringName = new string[] { "SkeletonWarrier", "SkeletonWarrier1", "SkeletonWarrier2", "SkeletonWarrier1", "SkeletonWarrier" };
    }

    protected override bool HasIntroduce
    {
        get
        {
            // The static flag is shared by every SkeletonWarrier, so the SaveHalper lookup happens
            // at most until it turns true.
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
