/*
 * Enemy carrying the Hyper skill, with a saved first-sighting flag keyed by its attribute name.
 */
using UnityEngine;

public class ChainMonster : IEnemy{
    static bool hasIntroduce = false;
    /// <summary>
    /// The first read returns false only if the save had no entry, and then stores true; all later
    /// reads return true.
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

    public ChainMonster()
    {
        Hyper hyper = new Hyper();
        hyper.Set(this);
        idleStringName = new string[5] { "ChainMonster", "ChainMonster1", "ChainMonster2", "ChainMonster3", "ChainMonster" };
    }
}
