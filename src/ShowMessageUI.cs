/*
 * Floating message text. Show places it 0.7 units above pos, sets the text and color, and fades
 * the Image after 1.2 s over 0.2 s. Update moves it up at speed units per second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ShowMessageUI : MonoBehaviour
{
    public float speed;
    public void Show(string msg, Vector3 pos,Color color)
    {
        Text text = GetComponent<Text>();
        Image image = GetComponent<Image>();
        transform.position = pos + (Vector3.up*0.7f);
        text.text = msg;
        text.color = color;
        image.DOFade(0, 0.2f).SetDelay(1.2f);
    }
    private void Update()
    {
        // Scaling by deltaTime keeps the rise speed the same at any frame rate.
        transform.position += Vector3.up*Time.deltaTime * speed;
    }
}
