/*
 * Drives enemies on the board: EnemyAnim steps an Image through a sprite array, and IEnemy holds
 * an enemy's stats in EnemyAttr, its EnemyGrid view and its EnemyController, and implements the
 * ICharacter combat members. Damage and heal texts are queued and released by Update one at a
 * time. Fight resolves an exchange when the player engages, OnPlayerAction fires ranged shots on
 * each player turn, and OnEnterStage handles the instant-kill roll and the first-time
 * introduction. Init has to run before the other members, since most of them read attr, grid or
 * controller.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Plays the idle frames once, one after another at frame sprites per second, then stops; Show has
/// to be called again for each playback.
/// </summary>
public class EnemyAnim : MonoBehaviour
{
    public Image image;

    Sprite[] idle;
    public bool startShow;
    public float frame;

    float time;
    int index = 0;

    void Awake()
    {
        // Seconds per sprite: with frame = 10 each sprite stays 0.1 seconds.
        time = 1 / frame;
    }

    public void InitIdleSprite(Sprite[] textures)
    {
        idle = textures;
        // Resetting index makes the next Show start again from the first sprite.
        index = 0;
    }

    public void Show()
    {
        // A missing or empty sequence never starts, which keeps Update from indexing into it.
        if (idle == null || idle.Length == 0)
        {
            return;
        }
        startShow = true;
    }

    void Update()
    {
        if (startShow)
        {
			time -= Time.deltaTime;
			if (time < 0)
			{
				// Reached one interval after the last sprite was shown, so that sprite stays on
				// the Image after playback ends and index is reset for the next run.
				if (index == idle.Length)
				{
					startShow = false;
					index = 0;
                    return;
				}
				image.sprite = idle[index];
					time = 1 / frame;
                    index++;
			}
        }
    }
}

/// <summary>
/// Base for the enemy types below; subclasses set their idle frame names, their HasIntroduce rule
/// and any attached behaviours in their constructors.
/// </summary>
public class IEnemy:ICharacter
{
    /// <summary>
    /// Taken from DataController.PassiveList[8] on the first OnEnterStage of a non-boss enemy; its
    /// GetEffectValue is the percent chance of the instant kill there.
    /// </summary>
    protected PassiveItem GodBless;
    /// <summary>
    /// Pending floating-text commands; Update plays them 0.3 seconds apart instead of all at once.
    /// </summary>
    Queue<ICommand> MessageList = new Queue<ICommand>();

    public EnemyController controller;
    public EnemyGrid grid;
    public Player player;
    public EnemyAttr attr;

    public bool isDizziness;

    public EnemyType type;
    #region ICharacter impl

    public override int ATK { get { return attr.Attack; } }

    public override int HP { get { return attr.HP; } }

    public override int HPMAX { get { return attr.HPMax; } }

    public override Vector3 Pos { get { return grid.transform.position; } }

    public override int Dodge { get { return attr.Dodge; } }

    public override Sprite faceNormal { get { return attr.Icon; } }

    #endregion

    public string[] idleStringName;
    public IEnemy()
    {
        // Captures the player at construction, so GameFacade.Instance.player must already exist
        // when an enemy is created; NormalAttack becomes the default OnAttack handler that Attack
        // invokes.
        player = GameFacade.Instance.player;
        OnAttack += NormalAttack;
    }

	public virtual void Init(EnemyController con, EnemyGrid grid, EnemyAttr attr)
    {
        this.attr = attr;
        controller = con;
        this.grid = grid;
		// Integer Random.Range excludes the upper bound, so i is 0 to 19 and one enemy in 20
		// becomes elite, before the grid receives it.
		int i = UnityEngine.Random.Range(0, 20);
        if (i == 0)
        {
            SetElite();
        }
        grid.SetEnemy(this);
	}


    #region 战斗

    protected void ShowMessage(string msg, Color color)
    {
        ICommand command = new ShowMessageCommand(msg, grid.transform.position, color, false);
        MessageList.Enqueue(command);
    }

    public override void ShowMessage(string msg)
    {
        ShowMessage(msg, Color.black);
    }

    public override void ShowIdelAnim()
    {
        grid.ShowAnim();
    }

    float damageTimer;
    public override void Update()
    {
        base.Update();
        // After a message plays, the next waits 0.3 seconds; once the timer has run out, a newly
        // queued message plays on the next frame.
        if (damageTimer > 0)
        {
            damageTimer -= Time.deltaTime;
        }
        else if(MessageList.Count > 0)
        {
            MessageList.Dequeue().Play();
            damageTimer = 0.3f;
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public override void NormalAttack(ICharacter self,ICharacter target)
    {
        // Dodge is a percent: with target.Dodge = 25, rolls 0 to 24 out of 0 to 99 miss, and a
        // miss skips both the damage and OnHitCallBack.
        if (target.Dodge > 0)
        {
            int ran = UnityEngine.Random.Range(0, 100);
            if (ran < target.Dodge)
            {
                target.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"));
                return;
            }
        }
        target.TakeNormalDamage(this, attr.Attack);
        OnHitCallBack();
    }

    public override void TakeNormalDamage(ICharacter target,int damage)
    {
        // When the controller's TankDamage takes the hit, this enemy gets no damage, text, effect
        // or hooks.
        if (controller.TankDamage(target, damage))
        {
            return;
        }
        if (BeforeTakeDamage != null)
        {
            BeforeTakeDamage(this, target);
        }
        ShowMessage(damage + "" , MySimpleColor.Damage);
        MinusHP(damage);
        grid.TakeDamageEffect();
        GameFacade.Instance.GetAnim(AnimType.NormalAttack, grid.transform.position);
        // AfterTakeDamage runs only if the enemy survives; on death the grid refresh is skipped as
        // well.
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

    /// <summary>
    /// Magic damage skips TankDamage and the Before/AfterTakeDamage hooks and goes straight to HP.
    /// </summary>
    public override void TakeMagicDamage(int damage)
    {
        ShowMessage(damage + "", MySimpleColor.Damage);
        MinusHP(damage);
        if (attr.HP <= 0)
        {
            Dead();
        }
        else
        {
            grid.UpdateShow();
        }
    }

    /// <summary>
    /// Subclasses override this to react to a skill's name; here it is plain magic damage.
    /// </summary>
    public virtual void TakeSkill(int damage, string skillName)
    {
        TakeMagicDamage(damage);
    }

    public override void Dead()
    {
        //安魂曲免除死亡并且将敌人隐藏了
        if (BeforeDead != null)
        {
            // A BeforeDead handler returning false cancels the death, leaving grid and controller
            // untouched; with several handlers attached, only the last one's return value counts.
            if (!BeforeDead(this))
            {
                return;
            }
        }

        //如果队列还有消息则播放一条
        if (MessageList.Count > 0)
        {
            MessageList.Dequeue().Play();
        }
        grid.Dead();
        controller.OnEnemyDead(this);
        if (AfterDead != null)
        {
            AfterDead(this);
        }
    }
    #endregion

    #region 攻防

    /// <summary>
    /// Raised only in the melee branch of Fight, just before the enemy strikes.
    /// </summary>
    public event Action<IEnemy> BeforeFight;
    //当玩家进入敌人的防卫圈之后
    public void Fight()
    {
        //如果敌人是远程
        if (attr.Remote)
        {
            //玩家也是远程则直接攻击
            if (player.Remote)
            {
                player.Attack(this);
            }
            else
            {
                //如果有道路则进行攻击
                if (grid.groundItem.HasRoad())
                {
                    player.Attack(this);

                }
                else
                {
                    // A ranged enemy never strikes back in Fight; when the player is not ranged
                    // and the cell has no road, Fight ends here and controller.OnPlayerFight is
                    // not called.
                    return;
                }
            }

        }
        //如果是眩晕的则玩家直接攻击
        else if (isDizziness)
        {
            // A dizzy enemy skips BeforeFight and its own attack.
            player.Attack(this);
        }
        else
        {
            // Melee order is BeforeFight, the enemy's Attack, then the player's Attack, so in this
            // branch the enemy hits first.
            if (BeforeFight != null)
            {
                BeforeFight(this);
            }
            //攻击
            Attack(player);
            //如果还活着则玩家攻击
            player.Attack(this);
        }
        //敌人开启一轮攻击
        controller.OnPlayerFight();
    }


    #endregion

    #region 玩家行动触发

    /// <summary>
    /// 玩家发起行动时激活
    /// </summary>
    public override void OnPlayerAction()
    {
        // Enemies with no HP left skip turn processing entirely.
        if(HP <=0)
        {
            return;
        }
        // A dizzy ranged enemy only ticks its buffs and returns, skipping the arrow and
        // base.OnPlayerAction along with AfterPlayerAction; otherwise the arrow is launched and
        // ArrowInPlayer runs when it lands.
        if (attr.Remote)
        {
            //眩晕则不远程攻击
            if (isDizziness)
            {
                //眩晕buff
                if (buffList.Count > 0)
                {
                    for (int i = 0; i < buffList.Count; i++)
                    {
                        buffList[i].UpdateBuff();
                    }
                }
                return;
            }
            GameFacade.Instance.PlaySound("放箭");
            GameFacade.Instance.GetBullet(BulletType.Arrow,grid.transform.position, GameFacade.Instance.playerPoint, ArrowInPlayer);
        }
        base.OnPlayerAction();
    }

    /// <summary>
    /// The ranged hit goes through Attack and its hooks, including the dodge roll in NormalAttack.
    /// </summary>
    private void ArrowInPlayer()
    {
        Attack(player);
        GameFacade.Instance.PlaySound("中箭");
    }
    #endregion

    #region 进入敌人阵营

    /// <summary>
    /// Subclasses return false only when their introduction should be shown; the base returns
    /// false, so an enemy that keeps it shows its description on every entry.
    /// </summary>
    protected virtual bool HasIntroduce
    {
        get {

            return false;
        }
    }
    public event Action<IEnemy> AfterEnterStage;
    public event Action<IEnemy> BeforeEnterStage;
    //玩家进入敌人选择的格子时激活
    public void OnEnterStage()
    {
        // A non-boss enemy rolls 0 to 99 against GodBless's effect value: with 5, rolls 0 to 4
        // kill it with 999 magic damage and the entry ends without BeforeEnterStage, the
        // description or controller.OnEnemyEnter.
        if (type != EnemyType.Boss)
        {
            if (GodBless == null)
            {
                GodBless = DataController.PassiveList[8];
            }
            //进场会检测有几率免死
            int i = UnityEngine.Random.Range(0, 100);
            if (i < GodBless.GetEffectValue)
            {
                GameFacade.Instance.ShakeGame();
                GameFacade.Instance.GetAnim(AnimType.HolyPressure, grid.transform.position);
                TakeMagicDamage(999);
                return;
            }
        }
        //BOSS无法免死
        if (BeforeEnterStage != null)
        {
            BeforeEnterStage(this);
        }
        if(!HasIntroduce)
        {
            GameFacade.Instance.ShowDesPanel(attr.Des);
        }
        controller.OnEnemyEnter(this);
        if (AfterEnterStage != null)
        {
            AfterEnterStage(this);
        }
    }

    #endregion

    #region  当玩家释放技能和道具功能时激活

    public void OnPlayerUserSkill()
    {

    }

    public void OnPlayerUserItem()
    {

    }

    #endregion

    #region 状态改变

    /// <summary>
    /// Also places the buff's UI under this enemy's grid.
    /// </summary>
    public override void ShowButt(IBuff buff)
    {
        base.ShowButt(buff);
        GameFacade.Instance.GetBuffUI(buff, grid.buffGrid);
    }

    public override void RemoveBuff(IBuff buff)
    {
        buffList.Remove(buff);
    }

    public override void UpdateShow()
    {
        grid.UpdateShow();
    }
    public override void PlusAttack(int num = 1)
    {
        attr.Attack += num;
    }

    public override void MinusAttack(int num = 1)
    {
        attr.Attack-= num;
        if (attr.Attack < 0)
            attr.Attack = 0;
    }

    /// <summary>
    /// Raises current HP along with the maximum, so an enemy at 10/10 given 5 becomes 15/15.
    /// </summary>
    public override void PlusMaxHP(int num)
    {
        attr.HP += num;
        attr.HPMax+=num;
    }

    /// <summary>
    /// Current HP drops only when it exceeds the new maximum: 15/20 minus 10 becomes 10/10.
    /// </summary>
    public override void MinusMaxHP(int num)
    {
        attr.HPMax-= num;
        if (attr.HP > attr.HPMax)
            attr.HP = attr.HPMax;
    }

    /// <summary>
    /// The heal text appears only when the enemy was below max and num is at least 1; the result is
    /// capped, so 8/10 healed by 5 ends at 10/10.
    /// </summary>
    public override void RecoveryHP(int num)
    {
        if (HP < attr.HPMax && num >= 1)
        {
            ShowMessage("+" + num.ToString(), Color.white);
        }
        attr.HP += num;
        if (attr.HP > attr.HPMax)
            attr.HP = attr.HPMax;
        grid.UpdateShow();
    }

    /// <summary>
    /// Plain subtraction with no clamp or death check; TakeNormalDamage and TakeMagicDamage check
    /// HP and call Dead themselves.
    /// </summary>
    public override void MinusHP(int num)
    {
        attr.HP -= num;
    }

    public override void PlusArmor(int num)
    {
    }

    public override void MinusArmor(int num)
    {
        
    }

    public override void PlusDodge(int num)
    {
        attr.Dodge+=num;
    }

    public override void MinusDodge(int num)
    {
        attr.Dodge-=num;
        if (attr.Dodge < 0)
            attr.Dodge = 0;
    }

    public override void PlusCrit(int num)
    {
    }

    public override void MinusCrit(int num)
    {
    }
    #endregion


    //设为精英怪
    void SetElite()
    {
        // Doubles the enemy: PlusAttack(attr.Attack) turns 3 attack into 6 and PlusMaxHP(HPMAX)
        // turns 10/10 into 20/20; only a Normal enemy is promoted, so the doubling happens at most
        // once.
        if (type == EnemyType.Normal)
        {
            type = EnemyType.Elite;
            PlusAttack(attr.Attack);
            PlusMaxHP(HPMAX);
        }
    }
}
