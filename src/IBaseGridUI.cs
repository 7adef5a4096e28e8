using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A knapsack, shop or equipment slot. item is null while the slot is empty.
/// </summary>
public abstract class IBaseGridUI : MonoBehaviour, IPointerClickHandler
{
    [HideInInspector]
    public KnapsackItem item;
    public Image context;
    public KnapsackPanel panel;
    public GameObject outline;

    public bool Empty
    {
        get { return item == null; }
    }

    public abstract KnapsackItemUIType uiType { get; }

    public abstract void Set(KnapsackItem item);

    public abstract void Clear();

    public abstract void OnPointerClick(PointerEventData data);

    public void ShowOutLine()
    {
        outline.SetActive(true);
    }

    public void HideOutLine()
    {
        outline.SetActive(false);
    }
}
