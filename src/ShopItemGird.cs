/*
 * Grid slot for shop items. Set stores the KnapsackItem and shows its sprite in context, Clear
 * empties and hides it, and a click hands this slot to the panel's SelectShopGird.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopItemGird : IBaseGridUI
{
    public override KnapsackItemUIType uiType=>KnapsackItemUIType.shop;

    public override void OnPointerClick(PointerEventData data)
    {
        panel.SelectShopGird(this);
    }

    public override void Clear()
    {
        item = null;
        context.gameObject.SetActive(false);
    }

    public override void Set(KnapsackItem item)
    {
        this.item = item;
        context.sprite = item.sprite;
        context.gameObject.SetActive(true);
    }
}
