using UnityEngine.EventSystems;

/// <summary>
/// An equipment slot. Set and Clear dress and undress the player unless told not to, as for the
/// off-hand copy of a two-handed weapon.
/// </summary>
public class EquipGridUI : IBaseGridUI
{
    public override KnapsackItemUIType uiType
    {
        get { return KnapsackItemUIType.equip; }
    }

    public void Set(KnapsackItem item, bool dress)
    {
        this.item = item;
        context.sprite = item.sprite;
        context.gameObject.SetActive(true);
        if (dress)
        {
            GameFacade.Instance.Dress(item);
        }
    }

    public override void Set(KnapsackItem item)
    {
        Set(item, true);
    }

    public void Clear(bool undress)
    {
        if (undress)
        {
            GameFacade.Instance.Undress(item);
        }
        item = null;
        context.gameObject.SetActive(false);
    }

    public override void Clear()
    {
        Clear(true);
    }

    public override void OnPointerClick(PointerEventData data)
    {
        panel.SelectEquip(this);
    }
}
