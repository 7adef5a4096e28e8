/*
 * Sky-hole trap that runs when the player enters its tile. After the shared entry step it rolls
 * the dodge passive, and if the roll fails it calls EatMeat and plays a sound, leaving the grid
 * visible.
 */
using UnityEngine;

public class SkyHole : IBaseTrap
{
    static bool hasIntroduce;
    
    public SkyHole()
    {
        spriteName = "SkyHole";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG7";
    }

    protected override bool HasIntroduce
    {
        get
        {

            if (hasIntroduce == false)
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
            else
            {
                return true;
            }
        }
    }

    public override void OnEnter()
    {
        base.OnEnter();
        int dodge = DataController.PassiveList[4].GetEffectValue;
        // The check is dodge > roll with a roll from 0 to 99, so a dodge value of 0 never dodges
        // and 100 always does.
        int roll = Random.Range(0, 100);
        if (dodge > roll)
        {
            GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"), grid.transform.position, Color.white);
            return;
        }
        GameFacade.Instance.EatMeat();
        GameFacade.Instance.PlaySound("天坑");
    }
}
