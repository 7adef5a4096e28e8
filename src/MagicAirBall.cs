/*
 * Enemy carrying the Tank skill, with normal-damage handling identical to Gargoyle's: full damage,
 * callbacks on either side, and the death check before the after-callback.
 */
using UnityEngine;
using DG.Tweening;

public class MagicAirBall : IEnemy {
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

    public MagicAirBall()
    {
        Tank tank = new Tank();
        tank.Set(this);
        idleStringName = new string[5] { "MagicAirBall", "MagicAirBall1", "MagicAirBall2", "MagicAirBall3", "MagicAirBall" };
    }

    /// <summary>
    /// A hit that drops HP to 0 or below calls Dead and skips both AfterTakeDamage and
    /// grid.UpdateShow. Otherwise the after-callback runs before the display refresh. This method
    /// takes the damage as passed and does not reduce it.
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
