/*
 * Boss enemy carrying the Rage skill that strikes back at any normal attacker for 5 magic damage.
 * It keeps a saved introduction flag like the other enemies.
 */
using UnityEngine;
using DG.Tweening;

public class OrcLeader : IEnemy {
    static bool hasIntroduce = false;
    protected override bool HasIntroduce{
        get{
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
    public OrcLeader()
    {
        type = EnemyType.Boss;
        Rage rage = new Rage();
        rage.Set(this);
        idleStringName = new string[13] { "OrcLeader", "OrcLeader1", "OrcLeader2", "OrcLeader3", "OrcLeader4", "OrcLeader5", "OrcLeader6", "OrcLeader7", "OrcLeader5", "OrcLeader3", "OrcLeader1", "OrcLeader11", "OrcLeader" };
    }

    public override void TakeNormalDamage(ICharacter target, int damage)
    {
        base.TakeNormalDamage(target, damage);
        // This runs after the base damage handling, so the counter-hit lands even when the blow
        // that triggered it was fatal.
        target.TakeMagicDamage(5);
    }
}
