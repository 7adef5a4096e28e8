/// <summary>
/// Shop stand: on Reset it reactivates and fills its stock through InitShopItem, passing true for
/// Skill and false for Equip. On click it opens the shop without deactivating, so it can be opened
/// again.
/// </summary>
public class Shop : IVessel
{
    public ShopType type;

    protected override void OnShortClick()
    {
        GameFacade.Instance.PlaySound("点击商店");
        GameFacade.Instance.ShowShop();
    }

    public override void Reset()
    {
        gameObject.SetActive(true);
        switch (type)
        {
            case ShopType.Skill:
                GameFacade.Instance.InitShopItem(true);
                break;
            case ShopType.Equip:
                GameFacade.Instance.InitShopItem(false);
                break;

            default:
                break;
        }
    }
}
