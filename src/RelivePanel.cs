/*
 * Offers three ways to continue a run: a reward video, paying 30 gold, or quitting. Both paid
 * paths end in GameFacade.RelivePlayer. If the gold payment fails, the shop opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelivePanel : BasePanel
{
    public void OnClickAds()
    {
        // Relive is passed as the reward callback, so the revive happens only when the ad code
        // invokes it.
        AdmobInterface.instance.ShowRewardVideo(Relive);
    }

    public void Relive()
    {
         GameFacade.Instance.RelivePlayer();

    }

    public void OnClickGold()
    {
        if (GoldController.Instance.UseCoin(30))
        {
            GameFacade.Instance.PlaySound("按键");
            GameFacade.Instance.RelivePlayer();
        }
        else
        {
            GameFacade.Instance.PlaySound("按键");
            uiManager.ShowPanel(UIPanelName.ShopPanel);
        }
    }

    public void OnClickQuit()
    {
        GameFacade.Instance.GameEnd(true);
        gameObject.SetActive(false);
    }

}
