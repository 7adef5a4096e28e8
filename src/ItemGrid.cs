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
    /// Hands the item to GameFacade, then hides this grid.
    /// </summary>
    protected override void OnShortClick()
    {
        GameFacade.Instance.GetItem(item);
        gameObject.SetActive(false);
    }
}
