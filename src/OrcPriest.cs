/*
 * Enemy carrying the WitchDoctor skill, with a one-time introduction flag saved under attr.Name.
 */
using UnityEngine;

public class OrcPriest : IEnemy{
    static bool hasIntroduce = false;
    /// <summary>
    /// The save is read only while the static flag is false; the first check with no entry saves
    /// true and returns false.
    /// </summary>
    protected override bool HasIntroduce
    {
        get
        {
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

    public OrcPriest()
    {
        idleStringName = new string[5] { "OrcPriest", "OrcPriest1", "OrcPriest2", "OrcPriest3", "OrcPriest" };
        WitchDoctor witchDoctor = new WitchDoctor();
        witchDoctor.Set(this);
    }
}
