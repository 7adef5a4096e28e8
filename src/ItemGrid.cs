using UnityEngine.UI;

public class ItemGrid : IVessel
{
    private Image image;
    private KnapsackItem item;

    private void Start()
    {
        image = GetComponent<Image>();
    }

    public void SetItem(KnapsackItem item)
    {
        this.item = item;
        image.sprite = item.sprite;
    }

    /// <summary>
    /// Hands the item to GameFacade; this grid is not cleared here.
    /// </summary>
    protected override void OnShortClick()
    {
        GameFacade.Instance.GetItem(item);
    }
}
