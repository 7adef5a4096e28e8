/*
 * Inventory and shop panel. It manages knapsack slots, four equipment slots and shop slots, with
 * one shared current selection (curGrid). knapskGridModel, set by Show, decides whether selections
 * offer dress/use/discard or buy/sell, and whether prices are shown. Dressing moves the replaced
 * equipment back into the selected knapsack slot; a two-handed weapon fills both weapon slots. The
 * panel also restocks the shop, applies item use, breaks random equipment, and exports or loads
 * inventory for saving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KnapsackPanel : BasePanel
{
    public ShopItemGird[] shopGirds;
    public KnapsackGridItem[] itemArray;
    public EquipGridUI WeaponMain;
    public EquipGridUI WeaponFu;
    public EquipGridUI Helmet;
    public EquipGridUI Corselet;
    /// <summary>
    /// The single selection shared by the knapsack, equipment and shop slots. Every Select method
    /// hides the previous outline before replacing it, and clicking the same slot again does
    /// nothing.
    /// </summary>
    IBaseGridUI curGrid;
    public Button dressButton, discardButton, UseButton, buyButton,sellButton;
    public Text KnapackDesText, ShopDesText,PriceText;
    public GameObject KnapackBg, ShopBg,PriceGo,SelectMianAndFu;
    bool knapskGridModel;
    ItemSkillController skillController = new ItemSkillController();
    /// <summary>
    /// Resets every action button and background so the next Show starts clean, and drops the
    /// selection.
    /// </summary>
    public void OnClickExit()
    {
        dressButton.gameObject.SetActive(false);
        discardButton.gameObject.SetActive(false);
        UseButton.gameObject.SetActive(false);
        buyButton.gameObject.SetActive(false);
        sellButton.gameObject.SetActive(false);
        gameObject.SetActive(false);
        KnapackBg.SetActive(false);
        ShopBg.SetActive(false);
        HideItemAttr();
        if (curGrid!=null)
        {
            curGrid.HideOutLine();
            curGrid = null;
        }
        GameFacade.Instance.PlaySound("关闭按键");
    }
    public void Show(bool kgm)
    {
        transform.SetAsLastSibling();
        knapskGridModel = kgm;
        gameObject.SetActive(true);
        if (kgm)
        {
            KnapackBg.SetActive(true);
        }
        else
        {
            ShopBg.SetActive(true);
        }
    }
    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound, so ids 3044 to 3053 are drawn when
    /// isItem is true and 3001 to 3043 otherwise. Ids may repeat across shop slots.
    /// </summary>
    public void InitShopItem(bool isItem)
    {
        if (isItem)
        {
            foreach (var item in shopGirds)
            {
                int id = Random.Range(3044, 3054);
                item.Set(DataController.GetItemByID(id));
            }
        }
        else
        {
            foreach (var item in shopGirds)
            {
                int id = Random.Range(3001, 3044);
                item.Set(DataController.GetItemByID(id));
            }
        }
        

    }
    /// <summary>
    /// In shop mode, a knapsack slot offers only selling; in knapsack mode, usable items get Use
    /// and Discard, and others get Dress and Discard.
    /// </summary>
    public void SelectItem(KnapsackGridItem GridItem)
    {
        if (curGrid == GridItem)
            return;
        if (curGrid!=null)
        {
            curGrid.HideOutLine();
        }
        curGrid = GridItem;
        GridItem.ShowOutLine();
        if (GridItem.Empty)
        {
            if (knapskGridModel)
            {
                dressButton.gameObject.SetActive(false);
                discardButton.gameObject.SetActive(false);
                UseButton.gameObject.SetActive(false);
                HideItemAttr();
            }
            else
            {
                sellButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(false);
                HideItemAttr();
            }
        }
        else
        {
            if (knapskGridModel)
            {
                if (curGrid.item.ItemType == KnapsackItemType.UserItem)
                {
                    UseButton.gameObject.SetActive(true);
                    dressButton.gameObject.SetActive(false);
                    discardButton.gameObject.SetActive(true);
                }
                else
                {
                    UseButton.gameObject.SetActive(false);
                    dressButton.gameObject.SetActive(true);
                    discardButton.gameObject.SetActive(true);
                }
            }
            else
            {
                sellButton.gameObject.SetActive(true);
                buyButton.gameObject.SetActive(false);
            }
            ShowItemAttr();
        }
    }
    /// <summary>
    /// Equipped items can only be inspected here; every action button is hidden either way.
    /// </summary>
    public void SelectEquip(EquipGridUI equipGrid)
    {
        if (curGrid ==equipGrid)
            return;
        if (curGrid != null)
        {
            curGrid.HideOutLine();
        }
        curGrid = equipGrid;
        equipGrid.ShowOutLine();
        if (equipGrid.Empty)
        {
            dressButton.gameObject.SetActive(false);
            discardButton.gameObject.SetActive(false);
            UseButton.gameObject.SetActive(false);
            HideItemAttr();
        }
        else
        {
            dressButton.gameObject.SetActive(false);
            discardButton.gameObject.SetActive(false);
            UseButton.gameObject.SetActive(false);
            ShowItemAttr();
        }
    }
    public void SelectShopGird(ShopItemGird gird)
    {
        if (curGrid == gird)
            return;
        if (curGrid != null)
        {
            curGrid.HideOutLine();
        }
        curGrid = gird;
        gird.ShowOutLine();
        if (gird.Empty)
        {
            buyButton.gameObject.SetActive(false);
            sellButton.gameObject.SetActive(false);
            HideItemAttr();
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            // Buying is disabled when gold falls short of BuyPrice or when no knapsack slot can
            // take the item.
            if (gird.item.BuyPrice> GoldController.Instance.Gold|| GetEmptyGridItem(gird.item) == null)
            {
                buyButton.interactable = false;
            }
            else
            {
                buyButton.interactable = true;
            }
            sellButton.gameObject.SetActive(false);
            ShowItemAttr();
        }
    }

    /// <summary>
    /// Knapsack mode shows only the description. Shop mode also shows a price: the discounted buy
    /// price for shop slots (for example, BuyPrice 50 minus an effect value of 5 shows 45) or the
    /// sell price for knapsack slots.
    /// </summary>
    private void ShowItemAttr()
    {
        if (knapskGridModel)
        {
            KnapackDesText.text = LocalizationManager.Instance.GetValue(curGrid.item.Des);
        }
        else
        {
            switch (curGrid.uiType)
            {
                case KnapsackItemUIType.shop:
                    int cost = curGrid.item.BuyPrice;
                    cost -= DataController.PassiveList[6].GetEffectValue;
                    PriceText.text = cost.ToString();
                    break;
                case KnapsackItemUIType.knapsack:
                    PriceText.text = curGrid.item.SellPrice.ToString();
                    break;
                default:
                    break;
            }
            PriceGo.SetActive(true);
            ShopDesText.text = LocalizationManager.Instance.GetValue(curGrid.item.Des);
        }
      
    }
    private void HideItemAttr()
    {
        PriceGo.SetActive(false);
        KnapackDesText.text = string.Empty;
        ShopDesText.text = string.Empty;
    }
    /// <summary>
    /// Finishes a single-handed dress started by OnClickDressButton. curGrid was kept for this
    /// step; index 0 means main and 1 means off-hand, and any other index only closes the chooser.
    /// </summary>
    public void OnClickMianAndFu(int index)
    {
        if (index==0)
        {
            DressSingleWeapon(true );
        }
        else if (index == 1)
        {
            DressSingleWeapon(false);
        }
        SelectMianAndFu.SetActive(false);
        WeaponMain.HideOutLine();
        WeaponFu.HideOutLine();
        curGrid = null;
    }
    /// <summary>
    /// The item currently equipped in the target slot goes into the selected knapsack slot. If it
    /// was two-handed, both weapon slots are emptied. Otherwise the knapsack slot is cleared,
    /// because the item is leaving it.
    /// </summary>
    private void DressSingleWeapon( bool isMain)
    {
        KnapsackItem item = curGrid.item;
        EquipGridUI equip = null;
        if (isMain)
        {
            equip = WeaponMain;
        }
        else
        {
            equip = WeaponFu;
        }
        if (!equip.Empty)
        {
            curGrid.Set(equip.item);
            if (equip.item.equipType == EquipType.WeaponTwoHand)
            {
                WeaponFu.Clear(false);
                WeaponMain.Clear(true);
            }
            else
            {
                equip.Clear(true);
            }
        }
        else
        {
            curGrid.Clear();
        }
        equip.Set(item, true);
        curGrid.HideOutLine();
    }

    /// <summary>
    /// The item is captured before the swaps, because curGrid.Set replaces curGrid.item with the
    /// removed equipment.
    /// </summary>
    public void OnClickDressButton()
    {
        KnapsackItem item = curGrid.item;
        switch (curGrid.item.equipType)
        {
            // Only opens the main/off-hand chooser; the move happens later in OnClickMianAndFu.
            case EquipType.WeaponSingleton:
                SelectMianAndFu.SetActive(true);
                WeaponMain.ShowOutLine();
                WeaponFu.ShowOutLine();
                break;
            case EquipType.Corselet:
                if (!Corselet.Empty)
                {
                    curGrid.Set(Corselet.item);
                    Corselet.Clear(true);
                }
                else
                {
                    curGrid.Clear();
                }
                Corselet.Set(item, true);
                break;
            case EquipType.Helmet:
                if (!Helmet.Empty)
                {
                    curGrid.Set(Helmet.item);
                    Helmet.Clear(true);
                }
                else
                {
                    curGrid.Clear();
                }
                Helmet.Set(item, true);
                break;
            case EquipType.WeaponTwoHand:
                // Both slots filled means either one two-handed weapon in both, which swaps
                // straight into curGrid, or two single weapons, which need a second free knapsack
                // slot.
                if (!WeaponFu.Empty&&!WeaponMain.Empty)
                {
                    if (WeaponMain.item.equipType== EquipType.WeaponTwoHand)
                    {
                        curGrid.Set(WeaponMain.item);
                        WeaponMain.Clear(true);
                        WeaponMain.Set(item, true);
                        WeaponFu.Clear(false);
                        WeaponFu.Set(item, false);
                    }
                    else
                    {
                        KnapsackGridItem emptyGrid = GetEmptyGridItem(item);
                        if (emptyGrid==null)
                        {
                            // No room for the second weapon: nothing has changed yet, so the dress
                            // is aborted.
                            return;
                        }
                        curGrid.Set(WeaponMain.item);
                        emptyGrid.Set(WeaponFu.item);
                        WeaponMain.Clear(true);
                        WeaponFu.Clear(true);
                        WeaponMain.Set(item, true);
                        WeaponFu.Set(item, false);
                    }
                }
                else
                {
                    // With one weapon slot filled, that single item returns to the selected slot
                    // before the two-hander fills both.
                    if (!WeaponFu.Empty)
                    {
                        curGrid.Set(WeaponFu.item);
                        WeaponFu.Clear(true);
                    }
                    else if (!WeaponMain.Empty)
                    {
                        curGrid.Set(WeaponMain.item);
                        WeaponMain.Clear(true);
                    }
                    else
                    {
                        curGrid.Clear();
                    }
                    WeaponMain.Set(item, true);
                    WeaponFu.Set(item, false);
                }
                break;
            default:
                break;
        }
        dressButton.gameObject.SetActive(false);
        discardButton.gameObject.SetActive(false);
        curGrid.HideOutLine();
        // For a single-handed weapon, the selection must survive until the main/off-hand choice is
        // made.
        if (item.equipType != EquipType.WeaponSingleton)
        {
            curGrid = null;
        }
    }

    public void OnClickDiscardButton()
    {
        GameFacade.Instance.PlaySound("丢弃道具");
        curGrid.HideOutLine();
        curGrid.Clear();
        curGrid = null;
        UseButton.gameObject.SetActive(false);
        dressButton.gameObject.SetActive(false);
        discardButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Closing through OnClickExit also clears the selection after use.
    /// </summary>
    public void OnClickUseButton()
    {
        GameFacade.Instance.PlaySound("按键");
        skillController.UseItem(curGrid.item);
        OnClickExit();
    }
    /// <summary>
    /// Sells one item per click: it pays SellPrice and decrements the stack, and the details stay
    /// visible while items remain.
    /// </summary>
    public void OnClickSellButton()
    {
        KnapsackGridItem gridItem = curGrid as KnapsackGridItem;
        GoldController.Instance.PlusCoin(curGrid.item.SellPrice, false);
        gridItem.Used();
        GameFacade.Instance.PlaySound("卖");
        if (curGrid.Empty)
        {
            HideItemAttr();
            sellButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Charges the discounted price only when UseCoin succeeds; the shop slot is then emptied, so
    /// each stocked item sells once.
    /// </summary>
    public void OnClickBuyButton()
    {
        int cost=curGrid.item.BuyPrice;
        cost -= DataController.PassiveList[6].GetEffectValue;
        if (GoldController.Instance.UseCoin(cost))
        {
            GameFacade.Instance.PlaySound("购买装备道具");
            GetItem(curGrid.item);
            curGrid.Clear();
            sellButton.gameObject.SetActive(false);
            HideItemAttr();
            buyButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every slot holding this ID is decremented once.
    /// </summary>
    public void UseItem(KnapsackItem item) 
    {
        foreach (var gridItem in itemArray)
        {
            if (gridItem.Empty)
                continue;
            if (gridItem.item.ID == item.ID)
            {
                gridItem.Used();
            }
        }
    }

    public bool GetItem(KnapsackItem item)
    {
        KnapsackGridItem gridItem = GetEmptyGridItem(item);
        if (gridItem == null)
            return false;
        gridItem.Set(item);
        return true;
    }
    /// <summary>
    /// Equipment takes the first empty slot. Usable items prefer an existing stack with the same
    /// ID, then the first empty slot. Other item types return null.
    /// </summary>
    private KnapsackGridItem GetEmptyGridItem(KnapsackItem item)
    {
        switch (item.ItemType)
        {
            case KnapsackItemType.Equipm:
                foreach (var gridItem in itemArray)
                {
                    if (gridItem.Empty)
                    {
                        return gridItem;
                    }
                }
                return null;
            case KnapsackItemType.UserItem:
                foreach (var gridItem in itemArray)
                {
                    if (gridItem.Empty)
                        continue;
                    if (gridItem.item.ID == item.ID)
                    {
                        return gridItem;
                    }
                }
                foreach (var gridItem in itemArray)
                {
                    if (gridItem.Empty)
                    {
                        return gridItem;
                    }
                }
                return null;
            default:
                return null;
        }
    }
    /// <summary>
    /// Picks uniformly among the occupied equipment slots. A two-handed weapon sits in both weapon
    /// slots, so it appears twice in the list and both slots are cleared when it is picked.
    /// </summary>
    public void BreakRandomEquip()
    {
        List<EquipGridUI> list = new List<EquipGridUI>();
        if (!WeaponFu.Empty)
        {
            list.Add(WeaponFu);
        }
        if (!WeaponMain.Empty)
        {
            list.Add(WeaponMain);
        }
        if (!Corselet.Empty)
        {
            list.Add(Corselet);
        }
        if (!Helmet.Empty)
        {
            list.Add(Helmet);
        }
        if (list.Count == 0)
            return;
        int index = Random.Range(0, list.Count);
        if (list[index].item.equipType==EquipType.WeaponTwoHand)
        {
            WeaponFu.Clear(false);
            WeaponMain.Clear(true);
        }
        else
        {
            list[index].Clear(true);
        }

    }
    public void Clear()
    {
        WeaponMain.Clear(false);
        WeaponFu.Clear(false);
        Helmet.Clear(false);
        Corselet.Clear(false);
        foreach (var item in itemArray)
        {
            item.Clear();
        }
    }
    /// <summary>
    /// Always returns eight entries. Entry i mirrors knapsack slot i, and empty slots keep a
    /// default SaveItem.
    /// </summary>
    public SaveItem[] GetAllItemData()
    {
        SaveItem[] list = new SaveItem[8];
        for (int i = 0; i < list.Length; i++)
        {
            list[i] = new SaveItem();
        }
        for (int i = 0; i < itemArray.Length; i++)
        {
            if (itemArray[i].Empty)
                continue;
            list[i].ID = itemArray[i].item.ID;
            list[i].count = itemArray[i].Count;
            list[i].Armor = itemArray[i].item.Armor;
        }
        return list;
    }
    /// <summary>
    /// Restores equipment directly, without touching knapsack slots. A single-handed weapon goes to
    /// the main slot if it is free, otherwise to the off-hand slot.
    /// </summary>
    public void LoadEquip(KnapsackItem item)
    {
        switch (item.equipType)
        {
            case EquipType.Corselet:
                Corselet.Set(item, true);
                break;
            case EquipType.Helmet:
                Helmet.Set(item, true);
                break;
            case EquipType.WeaponTwoHand:
                WeaponMain.Set(item, true);
                WeaponFu.Set(item,false);
                break;
            case EquipType.WeaponSingleton:
                if (WeaponMain.Empty)
                {
                    WeaponMain.Set(item, true);
                }
                else
                {
                    WeaponFu.Set(item, true);
                }
                break;
            default:
                break;
        }
    }
}
