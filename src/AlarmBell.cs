/*
 * Floor trap that alerts the enemies already revealed, unless the player dodges. Its introduction
 * flag is cached statically and saved through SaveHalper, so only the very first read returns
 * false.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class AlarmBell : IBaseTrap
{
    static bool hasIntroduce;
    public AlarmBell()
    {
        spriteName = "AlarmBell";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG8";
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
        // The dodge check takes a percentage from passive slot 4 and compares it with a roll of
        // 0..99.
        int val = DataController.PassiveList[4].GetEffectValue;
        int roll = UnityEngine.Random.Range(0, 100);
        if (val > roll)
        {
            GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"), grid.transform.position, Color.white);
        }
        else
        {
            GameFacade.Instance.PlaySound("警钟");
            // Only enemies already in the visible list get the Caution buff; those on covered
            // tiles are not affected.
            GameFacade.Instance.GetEnemyController().GetAlarmBell();
            grid.transform.DOShakePosition(0.7f, Vector3.right * 30, 60, 90, false, true);
        }
    }
}
