/*
 * Enemy carrying the Tank skill, with its normal-damage handling written out in full here. Damage
 * is applied as given, with before and after callbacks around it and the death check in between.
 */
using UnityEngine;
using DG.Tweening;

public class Gargoyle : IEnemy {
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

    public Gargoyle()
    {
        idleStringName = new string[7] { "Gargoyle", "Gargoyle1", "Gargoyle2", "Gargoyle3", "Gargoyle4", "Gargoyle5", "Gargoyle" };
        Tank tank = new Tank();
        tank.Set(this);
    }

    /// <summary>
    /// The order is: BeforeTakeDamage, number popup, HP loss, hit effect and animation. Then either
    /// Dead runs when HP is 0 or below, or AfterTakeDamage runs followed by a display refresh. A
    /// killing blow therefore never fires AfterTakeDamage.
    /// </summary>
    public override void TakeNormalDamage(ICharacter target, int damage)
    {
        if (BeforeTakeDamage != null)
        {
            BeforeTakeDamage(this, target);
        }
        ShowMessage(damage + string.Empty, MySimpleColor.Damage);
        MinusHP(damage);
        grid.TakeDamageEffect();
        GameFacade.Instance.GetAnim(AnimType.NormalAttack, grid.transform.position);
        if (attr.HP <= 0)
        {
            Dead();
        }
        else
        {
            if (AfterTakeDamage != null)
            {
                AfterTakeDamage(this, target);
            }
            grid.UpdateShow();
        }
    }
}
