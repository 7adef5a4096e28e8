/*
 * Shop screen. Start sets price labels by language, yuan for Chinese and dollars otherwise, and
 * mirrors the gold count by subscribing to OnChangeGold. Exit pops the panel through uiManager,
 * and OnClickButton only plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : BasePanel
{
    public Text text1;
    public Text text2;

    public Text GoldNumText;

    private void Start()
    {
        if(LocalizationManager.Instance.languageType==LanguageType.Chinese)
        {
            text1.text = "￥6";
            text2.text = "￥18";
        }
        else
        {
            text1.text = "$0.99";
            text2.text = "$2.99";
        }

        // The label is filled before subscribing, so it shows the current gold even before any
        // change event.
        GoldNumText.text = GoldController.Instance.Gold+string.Empty;
        GoldController.Instance.OnChangeGold += ChangeGold;
    }

    public void OnClickExit()
    {
        uiManager.PopPanel();
        GameFacade.Instance.PlaySound("关闭按键");
    }

    public void OnClickButton()
    {
        GameFacade.Instance.PlaySound("按键");
    }

    void ChangeGold(int num)
    {
        GoldNumText.text = num + string.Empty;
    }
}
