using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A buff's icon with its rounds left; a permanent buff shows no number.
/// </summary>
public class BuffUI : MonoBehaviour
{
    public Image image;
    public Text roundText;
    IBuff buff;

    public void Init(IBuff buff)
    {
        this.buff = buff;
        buff.buffUI = this;
        image.sprite = buff.sprite;
        UpdateShow();
    }

    public void UpdateShow()
    {
        if (buff.RoundNum == -1)
        {
            roundText.text = string.Empty;
        }
        else
        {
            roundText.text = buff.RoundNum.ToString();
        }
    }

    public void Clear()
    {
        Destroy(gameObject);
    }
}
