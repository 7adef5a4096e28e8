/*
 * Shows a rescue reward and applies it right away. The stage's rescue string is split on ';', and
 * fields 1, 2 and 3 are gold, max HP and attack; each is displayed, parsed as an int and granted,
 * and field 0 is unused. Fireworks then play at a fixed screen point converted to world space.
 */
using UnityEngine;
using UnityEngine.UI;
public class NPCPanel : BasePanel
{
    public Text gold, ATK, HP;
    public void Show(StageData data)
    {
        gameObject.SetActive(true);
        string[] dataStr = data.rescue.Split(';');      
        gold.text = dataStr[1];
        HP.text = dataStr[2];
        ATK.text = dataStr[3];
        GoldController.Instance.PlusCoin(int.Parse(dataStr[1]), false);
        GameFacade.Instance.player.PlusMaxHP(int.Parse(dataStr[2]));
        GameFacade.Instance.player.PlusAttack(int.Parse(dataStr[3]));
        GameFacade.Instance.player.UpdateShow();
        GameFacade.Instance.GetAnim(AnimType.FireworksDisplay,Camera.main.ScreenToWorldPoint(new Vector3(720,2000,1)));
        GameFacade.Instance.PlaySound("通关");
    }
    public void OnClickExit()
    {
        GameFacade.Instance.PlaySound("按键");
        gameObject.SetActive(false);
    }
}
