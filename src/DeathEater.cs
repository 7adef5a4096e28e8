/*
 * Enemy carrying the Carrion skill, with a saved one-time introduction flag.
 */
using UnityEngine;

public class DeathEater : IEnemy{
    static bool hasIntroduce = false;
    /// <summary>
    /// Returns false only on the first check, when the save holds no entry for attr.Name; it then
    /// saves true, and every later check returns true.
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

    public DeathEater()
    {
        Carrion carrion = new Carrion();
        carrion.Set(this);
        idleStringName = new string[4] { "DeathEater1", "DeathEater2", "DeathEater3", "DeathEater" };
    }
}
