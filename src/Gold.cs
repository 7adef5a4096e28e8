/*
 * Coin pickup holding a random amount, which is paid out on click with a chance of doubling set by
 * a passive.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Gold : IVessel
{
    public DOTweenAnimation tween;
    private int count = 1;

    protected override void OnShortClick()
    {
        tween.DOPause();
        // Passive entry 7 is a percent chance: with a value of 30, rolls 0 to 29 out of the 0 to
        // 99 range succeed, which is 30 percent.
        int chance = DataController.PassiveList[7].GetEffectValue;
        if(chance != 0)
        {
            int rate = UnityEngine.Random.Range(0, 100);
            if(chance > rate)
            {
                // The doubled value is written back into count, so 5 becomes 10 and the message
                // reads +10X2.
                count *= 2;
                GoldController.Instance.PlusCoin(count, false);
                GameFacade.Instance.PlaySound("拾取掉落");
                GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("coin") + "+" + count + "X2", transform.position, Color.white);
                gameObject.SetActive(false);
                return;
            }
        }

        GoldController.Instance.PlusCoin(count, false);
        GameFacade.Instance.PlaySound("拾取掉落");
        GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("coin") + "+" + count, transform.position, Color.white);
        gameObject.SetActive(false);
    }

    public override void Reset()
    {
        count = UnityEngine.Random.Range(4, 7);
        gameObject.SetActive(true);
    }

    public override void OnEnterStage()
    {
        tween.DORestart(false);
        base.OnEnterStage();
    }
}
