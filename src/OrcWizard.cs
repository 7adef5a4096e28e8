/*
 * Enemy carrying PureAttack whose attack can also poison the target. It keeps a saved introduction
 * flag.
 */
using UnityEngine;

public class OrcWizard : IEnemy {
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

    public OrcWizard()
    {
        idleStringName = new string[5] { "OrcWizard", "OrcWizard1", "OrcWizard2", "OrcWizard3", "OrcWizard" };
        PureAttack pureAttack = new PureAttack();
        pureAttack.Set(this);
    }

    public override void Attack(ICharacter target)
    {
        base.Attack(target);
        // Range(0, 10) gives 0 to 9, and the values 0, 1 and 2 apply a new Poison. That is a 3 in
        // 10 chance per attack, rolled after the base attack finishes.
        int random = Random.Range(0, 10);
        if (random < 3)
        {
            target.PutBuff(new Poison(target));
        }
    }
}
