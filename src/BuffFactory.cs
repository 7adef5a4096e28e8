/*
 * Loads the one buff prefab on first use, then on each call instantiates it under parent and
 * initializes its BuffUI with the given buff.
 */
using UnityEngine;
public class BuffFactory
{
    const string Path = "Prefabs/Buff";
    GameObject buff;
    public BuffFactory()
    {
    }
    public GameObject Get(IBuff b, Transform parent)
    {
        GameObject go =null;
        if (buff == null)
        {
            buff = Resources.Load<GameObject>(Path);

        }
        go = GameObject.Instantiate(buff, parent);
        go.GetComponent<BuffUI>().Init(b);
        return go;
    }
}
