/*
 * Base for clickable board items: a pointer press becomes a short click only when the 0.2 second
 * ClickCD allows it. Update ticks that cooldown, so any override of Update must call the base.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class IVessel: MonoBehaviour, IPointerDownHandler
{
    [HideInInspector]
    public GroundItem groundItem;
    protected ClickCD cd = new ClickCD(0.2f);

    public virtual void OnPointerDown(PointerEventData data)
    {
        if (cd.Click())
        {
            OnShortClick();
        }
    }

    protected virtual void Update()
    {
        cd.Update();
    }

    protected virtual void OnShortClick()
    {
        
    }

    public virtual void OnEnterStage()
    {
        //近处的物品才可以拾取
        groundItem.SetNearCanClick();
    }

    public virtual void Reset()
    {

    }

}
