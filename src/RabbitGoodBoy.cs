/*
 * A player skill that initialises the shop items with true or false at even odds and then shows
 * the shop.
 */
using UnityEngine;

public class RabbitGoodBoy : PlayerSkillItem
{
    public RabbitGoodBoy(Player player)
    {
        this.player = player;
        Name = "好人缘";
        sprite = DataController.GetSprite(Name);
        Level = 1;
        Des = "ZJJN5";
        Active = true;
    }

    public override void Use()
    {
        // Integer Random.Range excludes the upper bound, so i is 0 or 1.
        int i = Random.Range(0, 2);
        if (i == 0)
        {
            GameFacade.Instance.InitShopItem(true);
        }
        else
        {
            GameFacade.Instance.InitShopItem(false);
        }
        GameFacade.Instance.ShowShop();
    }
}
