/*
 * Fires projectiles. For each BulletType the prefab is loaded from Resources once and cached. Each
 * call then instantiates a copy on the canvas at startPos and hands it the target and the
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
public class BulletFactory
{
    const string Path="Prefabs/Bullet/";
    Transform Canvas;
    Dictionary<BulletType, GameObject> dict = new Dictionary<BulletType, GameObject>();
    public BulletFactory(Transform canvas)
    {
        Canvas = canvas;
    }

    public void Get(BulletType type,Vector3 startPos,Vector3 targetPos, System.Action callBack)
    {
        // A null canvas is only logged, and instantiation still goes ahead.
        if (Canvas == null)
        {
            Debug.Log("Canvas");
        }
        if (!dict.ContainsKey(type))
        {
            // The path is Prefabs/Bullet/ plus the enum member's name; after that both branches
            // set up the copy the same way.
            GameObject b = Resources.Load<GameObject>(Path + System.Enum.GetName(typeof(BulletType), type));
            dict.Add(type, b);
            GameObject go = GameObject.Instantiate(b, Canvas);
            go.transform.position = startPos;
            go.GetComponent<IBullet>().SetTarget(targetPos, callBack);
        }
        else
        {

            GameObject b = dict.GetValue(type);        
            GameObject go = GameObject.Instantiate(b, Canvas);
            go.transform.position = startPos;
            go.GetComponent<IBullet>().SetTarget(targetPos, callBack);
        }

    }



}
