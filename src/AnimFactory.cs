/*
 * Spawns animation prefabs on the canvas. Each AnimType's prefab is loaded from Resources once and
 * cached in dict, then copied on each call at the given position.
 */
using System.Collections.Generic;
using UnityEngine;
public class AnimFactory
{
    const string Path = "Prefabs/Anim/";
    Transform Canvas;
    Dictionary<AnimType, GameObject> dict = new Dictionary<AnimType, GameObject>();
    public AnimFactory(Transform canvas)
    {
        Canvas = canvas;
    }

    public  GameObject Get(AnimType type, Vector3 pos)
    {
        GameObject go = null;

        if (!dict.ContainsKey(type))
        {
            // The path is Prefabs/Anim/ plus the enum member's name.
            GameObject go1 = Resources.Load<GameObject>(Path + System.Enum.GetName(typeof(AnimType), type));
            dict.Add(type, go1);
            go = GameObject.Instantiate(go1, Canvas);

        }
        else
        {
            GameObject go1 = dict.GetValue(type);
            go = GameObject.Instantiate(go1, Canvas);

        }

        go.transform.position = pos;
        // KnifeLight and Blood get a random Z tilt; the int Random.Range excludes its max, giving
        // -90 to 89 degrees.
        switch (type)
        {
            case AnimType.KnifeLight:
                go.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90, 90));
                break;
            case AnimType.Blood:
                go.transform.eulerAngles = new Vector3(0, 0, Random.Range(-90, 90));
                break;
        }
        return go;

    }
}
