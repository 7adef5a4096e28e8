/*
 * Shows floating text. The message prefab is loaded from Resources on first use and cached. Each
 * call then instantiates a copy on the canvas and shows msg at pos in color.
 */
using UnityEngine;
public class MessageFactory
{
    GameObject go;
    const string Path= "Prefabs/ShowMessageText";
    Transform Canvas;
    public MessageFactory(Transform canvas)
    {
        Canvas = canvas;
    }

    public void Get(string msg,Vector3 pos,Color color)
    {
        if (Canvas == null)
        {
            Debug.Log("Canvas");
        }
        if (go == null)
        {
            go = Resources.Load<GameObject>(Path);

        }
        GameObject msg1 = GameObject.Instantiate(go, Canvas);
        // The prefab needs a ShowMessageUI component.
        msg1.GetComponent<ShowMessageUI>().Show(msg, pos, color);        
    }


}
