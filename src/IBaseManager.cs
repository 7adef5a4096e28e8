/*
 * Base for the facade's managers: it stores the facade and offers empty Start, Update and
 * OnDestroy hooks.
 */
using UnityEngine;

//总管理基类
public class IBaseManager
{
    protected GameFacade facade;
    public IBaseManager(GameFacade facade)
    {
        this.facade = facade;
    }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void OnDestroy()
    {

    }
}
