/*
 * Plain base class for trap logic attached to a TrapGrid; subclasses set the sprite and
 * description key and override the entry and click hooks.
 */
using UnityEngine;

public class IBaseTrap 
{
    public string spriteName;
    public Sprite sprite;
    public TrapGrid grid;
    public string DesKey;

    protected virtual bool HasIntroduce
    {
        get
        {
            return false;
        }
    }

    public virtual void OnEnter()
    {
        grid.gameObject.SetActive(true);
        if (!HasIntroduce)
        {
            GameFacade.Instance.ShowDesPanel(DesKey);
        }
    }

    public virtual void OnClick()
    {
        
    }

    public virtual void OnPlayerMove()
    {

    }


}
