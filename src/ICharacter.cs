/*
 * Defines the shared base for combat characters: abstract stat getters and stat-changing methods,
 * public delegate fields that other code hooks into around attacks, damage, death and turns, and a
 * buff list. Attack raises BeforeAttck, OnAttack and AfterAttack in that order, so OnAttack
 * carries the strike itself. Update plays an idle animation at random intervals, and
 * OnPlayerAction ticks buffs before raising AfterPlayerAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ICharacter
{
    #region OnAttack
    //攻击开始之前的
    public Action<ICharacter, ICharacter> BeforeAttck;

    //攻击结束
    public Action<ICharacter, ICharacter> AfterAttack;

    //攻击手段
    public Action<ICharacter, ICharacter> OnAttack;
    #endregion

    //受到攻击之后触发
    public Action<ICharacter, ICharacter> AfterTakeDamage;

    //受到攻击之前触发
    public Action<ICharacter, ICharacter> BeforeTakeDamage;

    //死亡之前触发，返回false则免除死亡
    public Func<ICharacter, bool> BeforeDead;

    //死亡之后
    public Action<ICharacter> AfterDead;

    //当玩家的回合结束时
    public Action<ICharacter> AfterPlayerAction;

    //当下次攻击命中时
    public Action<ICharacter> OnHitTarget;

    //当敌方死亡时
    public Action<ICharacter> OnEnemyDeadEvent;

    #region state
    /// <summary>
    /// The amount is passed by ref, so a handler can change the value the caller holds afterwards.
    /// </summary>
    public delegate void BeforeRecoveryHPDelegate(ref int recoveryHP,ICharacter own);
    public BeforeRecoveryHPDelegate BeforeRecoveryHP;
    public abstract int ATK { get;}

    public abstract int HP { get;}

    public abstract int HPMAX { get; }

    public abstract int Dodge { get; }

    public abstract Vector3 Pos { get; }

    public abstract Sprite faceNormal { get; }

    public abstract void ShowIdelAnim();

    //这个self是攻击者，target是被攻击者
    public abstract void NormalAttack(ICharacter self, ICharacter target);
    public abstract void TakeNormalDamage(ICharacter target,int damage);
    public abstract void TakeMagicDamage(int damage);
    public abstract void Dead();

    public abstract void UpdateShow();

    public abstract void ShowMessage(string msg);

    public abstract void PlusAttack(int num = 1);
    public abstract void MinusAttack(int num = 1);
    public abstract void PlusMaxHP(int num);
    public abstract void MinusMaxHP(int num);
    public abstract void RecoveryHP(int num);
    public abstract void MinusHP(int num);
    public abstract void PlusArmor(int num);
    public abstract void MinusArmor(int num);
    public abstract void PlusDodge(int num);
    public abstract void MinusDodge(int num);
    public abstract void PlusCrit(int num);
    public abstract void MinusCrit(int num);
    #endregion

    protected List<IBuff> buffList = new List<IBuff>();

    /// <summary>
    /// The first idle animation comes after 5 seconds; later ones come after a random 2.5 to 10
    /// seconds.
    /// </summary>
    private float idelTimer = 5;
    protected ICharacter()
    {

    }

    public virtual void Update()
    {
        if (idelTimer > 0)
        {
            idelTimer -= Time.deltaTime;
        }
        else
        {
            ShowIdelAnim();
            idelTimer = UnityEngine.Random.Range(2.5f, 10f);
        }
    }

    public virtual void Attack(ICharacter target)
    {
        if (BeforeAttck != null)
            BeforeAttck(this,target);

        if (OnAttack != null)
            OnAttack(this,target);

        if (AfterAttack != null)
            AfterAttack(this,target);
    }

    /// <summary>
    /// IEnemy raises this from NormalAttack only after a hit lands, never on a dodge.
    /// </summary>
    protected virtual void OnHitCallBack()
    {
        if (OnHitTarget != null)
        {
            OnHitTarget(this);
        }
    }

    //由GameController的战斗管理器进行调度
    #region Event
    public virtual void OnPlayerAction()
    {
        //每人的回合开始的buff处理
        if (buffList.Count > 0)
        {
            // Buffs tick from a copy so that buffs added or removed during UpdateBuff do not
            // change the list being looped over.
            IBuff[] arr = new IBuff[buffList.Count];
            buffList.CopyTo(arr);
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i].UpdateBuff();
            }
        }

        if (AfterPlayerAction != null)
        {
            AfterPlayerAction(this);
        }
    }

    /// <summary>
    /// The dead enemy is not passed on; OnEnemyDeadEvent receives this character.
    /// </summary>
    public virtual void OnEnemyDead(IEnemy deadEnemy)
    {
        if (OnEnemyDeadEvent != null)
        {
            OnEnemyDeadEvent(this);
        }
    }
    #endregion


    //传递ICharacter接受状态
    public void PutBuff(IBuff buff)
    {
        // A buff whose Name matches one already held only resets that buff's rounds; the new
        // instance is dropped and its OnGetBuff never runs.
        foreach (var v in buffList)
        {
            if (v.Name == buff.Name)
            {
                v.ResetRound();
                return;
            }
        }
        buffList.Add(buff);
        buff.OnGetBuff();
    }

    public virtual void ShowButt(IBuff buff)
    {

    }

    public virtual void RemoveBuff(IBuff buff)
    {
        buffList.Remove(buff);
    }
}
