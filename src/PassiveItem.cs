/*
 * Serializable upgrade data in which Level indexes both EffectValue and UpgradeExpend. The
 * description fills the localized Des template with the current effect value.
 */
using System.Collections.Generic;
[System.Serializable]
public class PassiveItem
{
    public int Level;
    public string Des;
    public List<int> UpgradeExpend;
    public List<int> EffectValue;

    public PassiveItem()
    {
    }

    /// <summary>
    /// 获取效果值
    /// </summary>
    public int GetEffectValue
    {
        get
        {
            return EffectValue[Level];
        }
    }

    /// <summary>
    /// 获取描述
    /// </summary>
    public string GetDes
    {
        get
        {
            return string.Format(LocalizationManager.Instance.GetValue(Des),EffectValue[Level]);


        }
    }

    /// <summary>
    /// 获取升级价格 
    /// </summary>
    public int GetExpend
    {
        get
        {
            // Levels 5 and up report -1, so UpgradeExpend needs entries only for levels 0 to 4.
            if (Level < 5)
            {
                return UpgradeExpend[Level];

            }
            else
            {
                return -1;
            }
        }
    }
}
