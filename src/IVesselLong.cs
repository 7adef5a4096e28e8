/*
 * Adds long-press handling to IVessel. Pressing starts a timer, and releasing before 0.3 seconds
 * gives a short click checked against the cooldown. Holding past 0.3 seconds gives a long click
 * instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IVesselLong: IVessel,IPointerUpHandler
{
    float timer;
    /// <summary>
    /// 判定时间池
    /// </summary>
    bool runTimer = false;

    public override void OnPointerDown(PointerEventData data)
    {
        runTimer = true;
    }

    public virtual void OnPointerUp(PointerEventData data)
    {
        if (runTimer)
        {
            runTimer = false;
            timer = 0;
            if (cd.Click())
            {
                OnShortClick();
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        if (runTimer)
        {
            timer += Time.deltaTime;
            if (timer > 0.3f)
            {
                timer = 0;
                // Clearing runTimer here makes the later pointer-up ignore this press, so a long
                // press never also counts as a short click.
                runTimer = false;
                OnLongClick();
            }
        }
    }

    protected virtual void OnLongClick()
    {

    }
}
