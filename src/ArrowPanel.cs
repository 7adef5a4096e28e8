/*
 * Shows a direction-choice panel with its arrow at a given position. The chosen direction goes to
 * the stored callback, and the panel closes; exiting closes it without invoking the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ArrowPanel : BasePanel
{
    public Transform arrow;
    Direction direction = Direction.None;
    public Action<Direction> callBack;
    public void ShowPanel(Action<Direction> callBack,Vector3 pos)
    {
        arrow.position = pos;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        this.callBack = callBack;
      
    }
    /// <summary>
    /// The button passes an int, which is cast straight to Direction; the callback runs before the
    /// panel hides.
    /// </summary>
    public void OnClick(int dir)
    {
        direction = (Direction)dir;
        callBack(direction);
        gameObject.SetActive(false);
        direction = Direction.None;
    }

    public void OnClickExit()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }
}
