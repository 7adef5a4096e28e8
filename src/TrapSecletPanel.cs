/*
 * Yes/no dialog for traps. Show sets the dialog text by trap kind, labels the buttons Use and
 * GiveUp, and disables Use when gold is below that trap's threshold. A button click plays a sound,
 * passes the choice to the callback and hides the panel. An unlisted trap name leaves the previous
 * texts and button visibility in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapSecletPanel : BasePanel
{
    /// <summary>
    /// Replaced on each Show and invoked once per button click.
    /// </summary>
    public System.Action<bool> callBack;

    public Text dialogText;

    //如果不是二选一，就用textUp 和buttonUp,是二选一的话就用全部四个字段和按钮
    public Text textUp;
    public Text textDown;

    public Button buttonUp;
    public Button buttonDown;
    public void Show(TrapName trapName,System.Action<bool>callBack)
    {
        this.callBack = callBack;
        // Reset on every Show so a disable left by an earlier trap does not carry over.
        buttonUp.interactable = true;
        switch (trapName)
        {
            case TrapName.DetectGlass:
                dialogText.text = LocalizationManager.Instance.GetValue("XJJG10");
                
                buttonUp.gameObject.SetActive(true);
                buttonDown.gameObject.SetActive(true);
                textUp.text = LocalizationManager.Instance.GetValue("Use");
                textDown.text = LocalizationManager.Instance.GetValue("GiveUp");
                // The threshold is 10: with 9 gold Use is greyed out, with 10 it works. Gold is
                // checked only when the dialog opens.
                if(GoldController.Instance.Gold<10)
                {
                    buttonUp.interactable = false;
                }
                else
                {
                     buttonUp.interactable = true;
                }
                break;
            case TrapName.MoneyJustice:
                dialogText.text = LocalizationManager.Instance.GetValue("XJJG12");
                textUp.text = LocalizationManager.Instance.GetValue("Use");
                textDown.text = LocalizationManager.Instance.GetValue("GiveUp");
                buttonUp.gameObject.SetActive(true);
                buttonDown.gameObject.SetActive(true);
                // MoneyJustice needs 50 gold instead of 10.
                if(GoldController.Instance.Gold<50)
                {
                    buttonUp.interactable = false;
                }
                else
                {
                     buttonUp.interactable = true;
                }
                break;
            case TrapName.WishingWell:
                dialogText.text = LocalizationManager.Instance.GetValue("XJJG13");
                textUp.text = LocalizationManager.Instance.GetValue("Use");
                textDown.text= LocalizationManager.Instance.GetValue("GiveUp");
                buttonUp.gameObject.SetActive(true);
                buttonDown.gameObject.SetActive(true);
                if (GoldController.Instance.Gold < 10)
                {
                    buttonUp.interactable = false;
                }
                else
                {
                    buttonUp.interactable = true;
                }
                break;
            default: break;
        }
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void OnClickButton(bool Used)
    {
        GameFacade.Instance.PlaySound("按键");
        // Used is the bool bound to whichever button was clicked.
        callBack(Used);
        gameObject.SetActive(false);
    }
}
