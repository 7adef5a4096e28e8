/*
 * Food pickup with a random amount of 1 or 2, chosen on Reset together with a matching sprite; a
 * click grants it through GetMeat and deactivates the pickup.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Meat : IVessel
{
    public Image image;
    public Sprite[] spriteArray;
    private int num;
    public DOTweenAnimation tween;

    protected override void OnShortClick()
    {
        tween.DOPause();
        GameFacade.Instance.GetMeat(num);
        gameObject.SetActive(false);
        GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("food") + "+" + num, transform.position, Color.white);
    }

    public override void Reset()
    {
        // Random.Range with ints excludes the upper bound, so num is 1 or 2, and spriteArray needs
        // at least two entries.
        num = UnityEngine.Random.Range(1, 3);
        if(num == 1)
        {
            image.sprite = spriteArray[0];
        }
        else
        {
            image.sprite = spriteArray[1];
        }
        gameObject.SetActive(true);
    }

    public override void OnEnterStage()
    {
        tween.DORestart(false);
        base.OnEnterStage();
    }
}
