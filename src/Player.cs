/*
 * Keeps the hero's live stats in one PlayerAttr that already counts worn equipment and active
 * buffs, and sends every hit, heal and stat change through it before asking the facade to redraw.
 * A normal hit goes through armour first, which also wears down the items in equipList, then HP,
 * then a death check that a BeforeDead handler may stop. Set must be called before any stat is
 * read, since every stat property reads attr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the three heroes. The stats live in attr, which also counts the worn equipment's
/// bonuses and the buffs; GetSourceAttr takes them off again for the save.
/// </summary>
public abstract class Player : ICharacter
{
    protected PlayerAttr attr;
    protected GameFacade facade;
    public GameFacade Facade
    {
        set { facade = value; }
    }

    /// <summary>
    /// NormalAttack reads skills[2] and skills[4], so the array needs at least five entries.
    /// </summary>
    public PlayerSkillItem[] skills;
    public List<KnapsackItem> equipList = new List<KnapsackItem>();
    EquipSkillController equipSkillController;

    protected Sprite IdelSprite;
    protected Sprite TakeDamageSprite;
    public abstract Sprite faceIdel { get; }
    public abstract Sprite faceTakeDamage { get; }

    /// <summary>
    /// Set copies this from attr.Meat and GetSourceAttr writes it back; in between, only this
    /// property holds the count.
    /// </summary>
    public int MeatCount { get; set; }
    public int MagicResistNumber { get; set; }
    public bool Remote;
    /// <summary>
    /// When set through SetLikeStone, this skips the target's dodge roll entirely.
    /// </summary>
    bool likeStone;

    public event Action<Player> OnEnterNextStageEvent;
    public event Action<IEnemy> OnEnemyEnterEvent;

    #region ICharacter impl

    public override int ATK { get { return attr.Attack; } }

    public override int HP { get { return attr.HP; } }

    public override int HPMAX { get { return attr.HPMax; } }

    public override int Dodge { get { return attr.Dodge; } }

    public override Vector3 Pos { get { return facade.playerPoint; } }

    public override Sprite faceNormal { get { return attr.Icon; } }

    #endregion

    public int Armor { get { return attr.Armor; } }
    public int Crit { get { return attr.Crit; } }
    public int ID { get { return attr.ID; } }
    public int KillNum { get { return attr.KillNum; } }
    public int eliteNum { get { return attr.eliteNum; } }
    public int bossNum { get { return attr.bossNum; } }
    public bool Relived
    {
        get { return attr.relived; }
        set { attr.relived = value; }
    }

    protected Player()
    {
        // Every attack raised through OnAttack runs this hero's NormalAttack.
        OnAttack += NormalAttack;
        equipSkillController = new EquipSkillController(this);
    }

    /// <summary>
    /// isNew starts a run and adds the run-start passives; otherwise attr is a restored save.
    /// </summary>
    public void Set(PlayerAttr attr, bool isNew)
    {
        this.attr = attr;
        MeatCount = attr.Meat;
        if (isNew)
        {
            // New runs use passive slots 0, 1, 2, 3 and 5; HP rises along with HPMax, so the gap
            // between them stays the same.
            PassiveItem[] passives = DataController.PassiveList;
            attr.HPMax += passives[0].GetEffectValue;
            attr.HP += passives[0].GetEffectValue;
            attr.Attack += passives[1].GetEffectValue;
            attr.Armor += passives[2].GetEffectValue;
            attr.Crit += passives[3].GetEffectValue;
            MeatCount += passives[5].GetEffectValue;
        }
    }

    /// <summary>
    /// Ends every buff, as the save ends the run, so the copy holds none of their effects.
    /// </summary>
    public PlayerAttr GetSourceAttr()
    {
        CleanBuff(true);
        // The JSON round trip makes a separate copy, so the subtractions below never touch the
        // live attr.
        PlayerAttr source = JsonUtility.FromJson<PlayerAttr>(JsonUtility.ToJson(attr));
        // Takes off each worn item's current bonus: attack 12 with a +3 sword saves as 9, and HP
        // and HPMax both drop by the item's HP.
        foreach (var item in equipList)
        {
            source.Attack -= item.Attack;
            source.HPMax -= item.HP;
            source.HP -= item.HP;
            source.Armor -= item.Armor;
            source.Dodge -= item.Dodge;
            source.Crit -= item.Crit;
        }
        source.Meat = MeatCount;
        return source;
    }

    #region 战斗

    public override void NormalAttack(ICharacter self, ICharacter target)
    {
        // Range(0, 100) on ints gives 0 to 99, so Dodge 30 misses 30 times in 100; Dodge 0 or less
        // never rolls.
        if (!likeStone && target.Dodge > 0)
        {
            int ran = UnityEngine.Random.Range(0, 100);
            if (ran < target.Dodge)
            {
                target.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"));
                return;
            }
        }
        int damage = ATK;
        // The skills[4] bonus applies only while the hero still has armour.
        if (attr.Armor > 0)
        {
            damage += skills[4].GetValue;
        }
        if (UnityEngine.Random.Range(0, 100) < Crit)
        {
            // Whole-number crit: ATK 10 with a bonus of 0 deals 20, and with a bonus of 50 it
            // deals 10*250/100 = 25.
            damage = damage * (200 + skills[2].GetValue) / 100;
        }
        target.TakeNormalDamage(this, damage);
        OnHitCallBack();
    }

    public override void TakeNormalDamage(ICharacter target, int damage)
    {
        if (BeforeTakeDamage != null)
        {
            BeforeTakeDamage(this, target);
        }
        if (attr.Armor > 0)
        {
            // Armour takes the hit first: armour 3 against damage 5 leaves armour 0 and costs 2
            // HP, and the 3 absorbed points also wear the equipment.
            int absorb = Mathf.Min(attr.Armor, damage);
            attr.Armor -= absorb;
            damage -= absorb;
            WearEquip(absorb);
            facade.ShockAttrText(3);
        }
        LoseHP(damage);
        if (AfterTakeDamage != null)
        {
            AfterTakeDamage(this, target);
        }
        AfterDamage();
    }

    public override void TakeMagicDamage(int damage)
    {
        // Magic ignores armour: damage 5 against resist 2 costs 3 HP, and a resist above the
        // damage costs nothing.
        damage -= MagicResistNumber;
        if (damage < 0)
        {
            damage = 0;
        }
        LoseHP(damage);
        AfterDamage();
    }

    /// <summary>
    /// The worn items lose the armour that a hit took, so each keeps its worn value.
    /// </summary>
    void WearEquip(int absorb)
    {
        foreach (var item in equipList)
        {
            // Wear goes in list order: items with armour 2 and 4 absorbing 3 end at 0 and 3.
            int wear = Mathf.Min(item.Armor, absorb);
            item.Armor -= wear;
            absorb -= wear;
        }
    }

    void LoseHP(int damage)
    {
        // Zero or negative damage returns early, so no red flash, hurt face or shake follows.
        if (damage <= 0)
        {
            return;
        }
        attr.HP -= damage;
        if (attr.HP < 0)
        {
            attr.HP = 0;
        }
        facade.ShowRedMask();
        facade.ShowFace(faceTakeDamage);
        facade.ShockAttrText(2);
    }

    void AfterDamage()
    {
        UpdateShow();
        if (attr.HP <= 0)
        {
            // Death is checked only here, after damage has been redrawn.
            Dead();
        }
    }

    public override void Dead()
    {
        if (BeforeDead != null)
        {
            // A handler that returns false cancels the death; with several handlers, only the last
            // one's return value counts.
            if (!BeforeDead(this))
            {
                return;
            }
        }
        facade.PlayerDead();
    }
    #endregion

    #region 状态改变

    public override void ShowIdelAnim()
    {
        facade.ShowFace(faceIdel);
    }

    public override void UpdateShow()
    {
        facade.ShowPlayerAttr();
    }

    public override void ShowMessage(string msg)
    {
        facade.ShowPlayerMessage(msg, Color.white);
    }

    public override void ShowButt(IBuff buff)
    {
        facade.GetBuffUI(buff, facade.buffGird);
    }

    public void CleanBuff(bool all)
    {
        // Walks a copy, so buffs can leave buffList during removal without breaking the loop;
        // all=false removes only the Negativ ones.
        foreach (var buff in buffList.ToArray())
        {
            if (all || buff.Negativ)
            {
                buff.RemoveBuff();
            }
        }
    }

    public void GetHeart()
    {
        RecoveryHP(7);
    }

    public override void RecoveryHP(int num)
    {
        int hp = attr.HP;
        RecoveryHPNoMessage(num);
        // Shows what was really gained after the hook and the cap: HP 18 of 20 healed by 7 shows
        // +2, and a full hero shows nothing.
        num = attr.HP - hp;
        if (num > 0)
        {
            ShowMessage("+" + num);
        }
    }

    public void RecoveryHPNoMessage(int num)
    {
        if (BeforeRecoveryHP != null)
        {
            // Handlers get num by ref, so they can change the amount before the cap.
            BeforeRecoveryHP(ref num, this);
        }
        attr.HP = Mathf.Min(attr.HP + num, attr.HPMax);
        UpdateShow();
    }

    public override void MinusHP(int num)
    {
        attr.HP -= num;
        UpdateShow();
    }

    public override void PlusAttack(int num = 1)
    {
        attr.Attack += num;
        UpdateShow();
    }

    public override void MinusAttack(int num = 1)
    {
        attr.Attack -= num;
        UpdateShow();
    }

    public void PlusSourceAttack(int num)
    {
        PlusAttack(num);
    }

    public override void PlusMaxHP(int num)
    {
        attr.HPMax += num;
        // Raising HPMax also heals by the same amount, while lowering it only cuts HP down to the
        // new cap.
        attr.HP += num;
        UpdateShow();
    }

    public void PlusSourceMaxHP(int num)
    {
        PlusMaxHP(num);
    }

    public override void MinusMaxHP(int num)
    {
        attr.HPMax -= num;
        if (attr.HP > attr.HPMax)
        {
            attr.HP = attr.HPMax;
        }
        UpdateShow();
    }

    public override void PlusArmor(int num)
    {
        attr.Armor += num;
        UpdateShow();
    }

    public override void MinusArmor(int num)
    {
        attr.Armor -= num;
        UpdateShow();
    }

    public override void PlusDodge(int num)
    {
        attr.Dodge += num;
        UpdateShow();
    }

    public override void MinusDodge(int num)
    {
        attr.Dodge -= num;
        UpdateShow();
    }

    public override void PlusCrit(int num)
    {
        attr.Crit += num;
        UpdateShow();
    }

    public override void MinusCrit(int num)
    {
        attr.Crit -= num;
        UpdateShow();
    }
    #endregion

    #region 装备

    public void Dress(KnapsackItem item)
    {
        // Adds exactly what Undress takes away, so dressing and then undressing an item leaves
        // attr as it was, apart from wear the item's armour took meanwhile.
        attr.Attack += item.Attack;
        attr.HPMax += item.HP;
        attr.HP += item.HP;
        attr.Armor += item.Armor;
        attr.Dodge += item.Dodge;
        attr.Crit += item.Crit;
        equipList.Add(item);
        // The same skill list is switched on here and off in Undress.
        equipSkillController.EquipSkill(item.Skills, true);
        UpdateShow();
    }

    public void Undress(KnapsackItem item)
    {
        attr.Attack -= item.Attack;
        attr.HPMax -= item.HP;
        attr.HP -= item.HP;
        attr.Armor -= item.Armor;
        attr.Dodge -= item.Dodge;
        attr.Crit -= item.Crit;
        equipList.Remove(item);
        equipSkillController.EquipSkill(item.Skills, false);
        UpdateShow();
    }

    public void SetLikeStone(bool b)
    {
        likeStone = b;
    }
    #endregion

    #region Event

    public void OnEnemyEnter(IEnemy enemy)
    {
        if (OnEnemyEnterEvent != null)
        {
            OnEnemyEnterEvent(enemy);
        }
    }

    public override void OnEnemyDead(IEnemy deadEnemy)
    {
        base.OnEnemyDead(deadEnemy);
        // Every kill counts, and bosses and elites are also counted apart; only a boss opens the
        // upgrade panel.
        attr.KillNum++;
        if (deadEnemy.type == EnemyType.Elite)
        {
            attr.eliteNum++;
        }
        else if (deadEnemy.type == EnemyType.Boss)
        {
            attr.bossNum++;
            facade.ShowUpGradePanel();
        }
    }

    public void OnEnterNextStage()
    {
        if (OnEnterNextStageEvent != null)
        {
            OnEnterNextStageEvent(this);
        }
    }
    #endregion
}
