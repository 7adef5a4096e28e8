/*
 * One-shot target picker. Show stores a callback and moves the panel in front of its siblings.
 * Clicking button num asks GameFacade for the ground at that order, passes it to the callback,
 * then clears the callback and hides. Exit clears it without calling it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectTargetPanel :BasePanel
{
    public Button[] buttons;
    private Action<GroundItem>returnGroundCallBack;

    
    protected override void Awake()
    {
        base.Awake();
    }

    public void Show(Action<GroundItem>callBack)
    {
        returnGroundCallBack = callBack;
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
    }

    public void OnClick(int num)
    {
        if(returnGroundCallBack!=null)
        {
            returnGroundCallBack(GameFacade.Instance.GetGroundByOrder( num));
        }
        // Cleared after use so an old callback cannot run on a later click.
        returnGroundCallBack = null;
        this.gameObject.SetActive(false);
    }

    public void OnClickExit()
    {
        gameObject.SetActive(false);
        returnGroundCallBack = null;
    }
}
