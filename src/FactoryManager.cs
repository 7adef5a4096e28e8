/*
 * Owns the four factories and passes each request to the matching one. The factories are only
 * built in Start, so no Get or Show call may come before it.
 */
using UnityEngine;
public class FactoryManager : IBaseManager
{
    BulletFactory bulletFactory;
    AnimFactory animFactory;
    MessageFactory messageFactory;
    BuffFactory buffFactory;

    public FactoryManager(GameFacade facade) : base(facade)
    {
        this.facade = facade;
    }
    public override void Start()
    {
        base.Start();
        // The bullet, anim and message factories parent their instances to the facade's transform;
        // the buff factory takes a parent on each call instead.
        bulletFactory = new BulletFactory(facade.transform);
        animFactory = new AnimFactory(facade.transform);
        messageFactory = new MessageFactory(facade.transform);
        buffFactory = new BuffFactory();

    }

    public void GetBullet(BulletType type, Vector3 startPos, Vector3 targetPos, System.Action callBack)
    {
        bulletFactory.Get(type, startPos, targetPos, callBack);
    }



    public GameObject GetAnim(AnimType type, Vector3 pos)
    {
       return animFactory.Get(type, pos);
    }
    public void ShowMessage(string msg,Vector3 pos,Color color)
    {
        messageFactory.Get(msg, pos, color);
    }

    public void GetBuffUI(IBuff buff,Transform parent)
    {
        buffFactory.Get(buff,parent);

    }
}
