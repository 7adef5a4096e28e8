/*
 * Enemy carrying the SocialEnemy skill; it does not override HasIntroduce.
 */
using UnityEngine;

public class OrcArcher : IEnemy{
    public OrcArcher()
    {
        SocialEnemy socialEnemy = new SocialEnemy();
        socialEnemy.Set(this);
        idleStringName = new string[4] { "OrcArcher1", "OrcArcher2", "OrcArcher1", "OrcArcher" };
    }
}
