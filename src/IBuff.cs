/*
 * Base for timed effects on a character. OnGetBuff shows the buff, each UpdateBuff counts one
 * round down and removes the buff at zero, and RemoveBuff detaches it from the character and
 * clears its BuffUI. A RoundNumMax of -1 marks a buff that never runs out on its own. buffUI must
 * be set before UpdateBuff or RemoveBuff is called.
 */
using UnityEngine;

public class IBuff  {
    public int RoundNumMax { get; protected set; }//最大回合
    public int RoundNum { get; protected set; }   //减去回合
    protected ICharacter character;      //buff拥有者
    public BuffUI buffUI;                //buff信息UI
    public string Name;                  
    public Sprite sprite;
    public bool Negativ=true;

    /// <summary>
    /// 获得buff时
    /// </summary>
    public virtual void OnGetBuff()
    {
        character.ShowButt(this);
    }

    /// <summary>
    /// 更新buff状态
    /// </summary>
    public virtual  void UpdateBuff()
    {
        if (RoundNumMax == -1)
        {
            
        }
        else
        {
            RoundNum = RoundNum - 1;
            if (RoundNum <= 0)
            {
                RemoveBuff();
            }
        }
        // This runs after a possible RemoveBuff, so the UI is refreshed even on the round in which
        // it was cleared.
        buffUI.UpdateShow();
    }

    /// <summary>
    /// 移除buff
    /// </summary>
    public virtual void RemoveBuff()
    {
        character.RemoveBuff(this);
        buffUI.Clear();
    }

    public void ResetRound()
    {
        if (RoundNumMax == -1)
        {
            return;
        }
        RoundNum = RoundNumMax;
    }

}
