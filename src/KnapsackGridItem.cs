/*
 * One knapsack slot holding an item and a stack count. Equal usable items stack and show a count
 * badge; other items replace the slot's content with a count of one. Used decrements the stack and
 * clears the slot when it reaches zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KnapsackGridItem : IBaseGridUI, IPointerClickHandler
{
    public int Count { get;private set; }
    public Text countText;
    public GameObject textBg;
    public override KnapsackItemUIType uiType
    {
        get
        {
            return KnapsackItemUIType.knapsack;
        }
    }
    /// <summary>
    /// A slot that takes a different item holds one of it. A slot holding a usable item keeps it.
    /// </summary>
    public override void Set(KnapsackItem item)
    {
        // Count is incremented before the type check, so a matching usable item raises the stack.
        // In the replace path, Count is then reset to 1.
        Count++;
        if (this.item!=null && this.item.ItemType == KnapsackItemType.UserItem)
        {
            if (item.ID==this.item.ID)
            {
                countText.text = Count.ToString();
                textBg.SetActive(true);
            }
            return;
        }
        this.item = item;
        Count = 1;
        context.sprite = item.sprite;
        context.gameObject.SetActive(true);
    }
    public override void OnPointerClick(PointerEventData data)
    {
        if (item == null)
            return;
        panel.SelectItem(this);
    }
    public override void Clear()
    {
        item = null;
        Count = 0;
        textBg.SetActive(false);
        context.gameObject.SetActive(false);
    }
    /// <summary>
    /// The badge is shown only for counts above 1; dropping to 1 hides it, and dropping to 0 or
    /// below empties the slot.
    /// </summary>
    public void Used()
    {
        Count--;
        if (Count > 1)
        {
            countText.text = Count.ToString();
        }
        else
        {
            textBg.SetActive(false);
            if (Count <= 0)
            {
                Clear();
            }
        }
    }
}
