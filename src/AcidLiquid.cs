/*
 * Floor trap that, on entry, either lets the player dodge or breaks a random piece of equipment.
 * HasIntroduce keeps a static flag and saves it through SaveHalper, so the first read returns
 * false and every later read returns true.
 */
using UnityEngine;

public class AcidLiquid : IBaseTrap
{
    static bool hasIntroduce;
    public AcidLiquid()
    {
        spriteName = "AcidLiquid";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG2";
    }
    protected override bool HasIntroduce {
        get
        {
            if (!hasIntroduce)
            {
                hasIntroduce = SaveHalper.Load(spriteName);
                if (hasIntroduce)
                {
                    return true;
                }
                else
                {
                    hasIntroduce = true;
                    SaveHalper.Save(spriteName, true);
                    return false;
                }
            }

            return true;
        }
    }


    public override void OnEnter()
    {
        base.OnEnter();
        int val = DataController.PassiveList[4].GetEffectValue;
        // Range with ints runs 0..99, so val acts as a dodge percentage: val 30 dodges on rolls 0
        // to 29.
        int roll = Random.Range(0, 100);
        if (val > roll)
        {
            GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"), grid.transform.position, Color.white);
        }
        else
        {
            GameFacade.Instance.BreakRandomEquip();
        }
    }
}
