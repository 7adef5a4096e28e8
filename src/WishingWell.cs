/*
 * Wishing well tile: once the player confirms and pays 10 coins, it grants either 5 HP or one meat
 * at random. It stays on the board, so it can be used again.
 */
using UnityEngine;

public class WishingWell : IBaseTrap
{
    static bool hasIntroduce;

    public WishingWell()
    {
        spriteName = "WishingWell";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG13";
    }
    protected override bool HasIntroduce
    {
        get
        {
            if (hasIntroduce == false)
            {
                hasIntroduce = SaveHalper.Load(spriteName);
                if (hasIntroduce)
                {
                    return true;
                }
                else
                {
                    hasIntroduce = true;
                    SaveHalper.Save(spriteName, true);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }

    public override void OnClick()
    {
        GameFacade.Instance.ShowTrapPanel(TrapName.WishingWell, CallBack);
    }

    public void CallBack(bool Used)
    {
        // A declined or failed payment grants nothing.
        if(Used && GoldController.Instance.UseCoin(10))
        {
            // Random.Range(0, 2) gives 0 or 1 with even odds: 0 heals 5 HP, and 1 gives one meat.
            int val = Random.Range(0, 2);
            if(val == 0)
            {
                GameFacade.Instance.player.RecoveryHP(5);
            }
            else
            {
                GameFacade.Instance.GetMeat(1);
            }
        }
    }
}
