/*
 * Base for player skills. Level indexes EffecfValueArray for the current effect and
 * UpgradeGoldeArray for the upgrade price, so subclasses fill both arrays in their constructors.
 */
using UnityEngine;
public class PlayerSkillItem
{
    public Player player;
    public string Name;
    public Sprite sprite;
    public int Level;
    public string Des;
    public int[] EffecfValueArray;
    public int[] UpgradeGoldeArray;
    public bool Active;

    public PlayerSkillItem()
    {
    }

    /// <summary>
    /// 获取描述
    /// </summary>
    public string GetDes
    {
        get
        {
            // Active skills return the localized text as it is; inactive ones fill its placeholder
            // with the current effect value.
            if(Active)
            {
                return LocalizationManager.Instance.GetValue(Des);


            }
            else
            {
                return string.Format(LocalizationManager.Instance.GetValue(Des), EffecfValueArray[Level]);


            }


        }
    }

    /// <summary>
    /// 获取效果值
    /// </summary>
    public int GetValue
    {
        get
        {
            return EffecfValueArray[Level];
        }
    }
    //升级所需金币
    public int GetUpgradeGold
    {
        get
        {
            return UpgradeGoldeArray[Level];
        }
    }
    /// <summary>
    /// Use and OnUpGrade do nothing unless a subclass overrides them.
    /// </summary>
    public virtual void Use()
    {
    }
    public virtual void OnUpGrade()
    {
    }
}
