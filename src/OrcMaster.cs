/*
 * Boss enemy carrying the Rage skill. Its normal attack adds its own dodge roll and a chance to
 * double damage, and Dead just passes to the base.
 */
using UnityEngine;
using DG.Tweening;

public class OrcMaster : IEnemy {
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
    public OrcMaster()
    {
        type = EnemyType.Boss;
        Rage rage = new Rage();
        rage.Set(this);
        idleStringName = new string[16] { "OrcMaster1", "OrcMaster2", "OrcMaster3", "OrcMaster4", "OrcMaster5", "OrcMaster6", "OrcMaster7", "OrcMaster8", "OrcMaster9", "OrcMaster10", "OrcMaster9", "OrcMaster8", "OrcMaster7", "OrcMaster6", "OrcMaster5", "OrcMaster" };
    }

    /// <summary>
    /// After base.NormalAttack, a target with positive Dodge avoids the hit when a roll from 0 to
    /// 99 falls below its Dodge. So Dodge 30 dodges 30% of the time, and 100 or more always dodges.
    /// </summary>
    public override void NormalAttack(ICharacter self, ICharacter target)
    {
        base.NormalAttack(self, target);
        //如果目标闪避值大于0则能被闪避
        if (target.Dodge > 0)
        {
            int random1 = Random.Range(0, 100);
            if (random1 < target.Dodge)
            {
                target.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"));
                return;
            }
        }
        int num = ATK;
        // Range(0, 5) gives 0 to 4, so one hit in five doubles ATK; with ATK 8 the target takes
        // 16.
        int randomNum = Random.Range(0, 5);
        if (randomNum == 0)
        {
            num = num * 2;
        }
        target.TakeNormalDamage(this, num);
        OnHitCallBack();
    }

    public override void Dead()
    {
        base.Dead();
    }
}
