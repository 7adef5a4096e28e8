/*
 * Shows a spinning wait mask while a purchase runs, credits coins when a purchase completes and
 * clears the mask on success or failure.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager:MonoBehaviour
{
    /// <summary>
    /// Any earlier pending hide is cancelled and a new one is set for 10 seconds later, so the mask
    /// clears even if no purchase callback arrives.
    /// </summary>
    public void ShowWaitPanel()
    {
        GameFacade.Instance.PlaySound("按键");
        this.CancelInvoke("HideWaitPanel");
        GameFacade.Instance.ShowRotateMask();
        Invoke("HideWaitPanel", 10);
    }

    void HideWaitPanel()
    {
        CancelInvoke();
        GameFacade.Instance.HideRotateMask();
    }
    public void OnPurchaseComplete1(Product product)
    {
        GoldController.Instance.PlusCoin(200, true);
        HideWaitPanel();
    }

    public void OnPurchaseComplete2(Product product)
    {
        GoldController.Instance.PlusCoin(800, true);
        HideWaitPanel();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason success)
    {
        HideWaitPanel();
    }
}
