/*
 * Popup that shows the localized text for a key. It moves itself last among its siblings so it
 * draws over them, and it hides on exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowDesPanel : BasePanel
{
    public Text text;

    public void Show(string key)
    {
        text.text = LocalizationManager.Instance.GetValue(key);
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void OnCLickExit()
    {
        gameObject.SetActive(false);
    }
}
