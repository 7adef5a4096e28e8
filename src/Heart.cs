/*
 * Heart pickup that on click pauses its tween, grants health through GameFacade.GetHeart, shows an
 * HP message and deactivates itself.
 */
using DG.Tweening;
using UnityEngine;

public class Heart : IVessel
{
    public DOTweenAnimation tween;
    protected override void OnShortClick()
    {
        tween.DOPause();
        GameFacade.Instance.GetHeart();
        GameFacade.Instance.PlaySound("拾取掉落");
        // The +7 shown is literal text here, not a value read back from GetHeart.
        GameFacade.Instance.ShowMessage("HP+" + 7, transform.position, Color.white);
        gameObject.SetActive(false);
    }

    public override void Reset()
    {
        gameObject.SetActive(true);
    }

    public override void OnEnterStage()
    {
        tween.DORestart(false);
        base.OnEnterStage();
    }
}
