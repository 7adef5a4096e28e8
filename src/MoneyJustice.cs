/*
 * Trap tile that, once the player confirms and pays 50 coins, calls KillAllEnemy on the enemy
 * controller, then hides itself and plays a sound.
 */
using UnityEngine;

public class MoneyJustice : IBaseTrap
{
    /// <summary>
    /// Static, so all MoneyJustice tiles share the intro state, and it is read from save at most
    /// once while the program runs.
    /// </summary>
    static bool hasIntroduce;
    
    public MoneyJustice()
    {
        spriteName = "MoneyJustice";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG12";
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
        GameFacade.Instance.ShowTrapPanel(TrapName.MoneyJustice, Play);
    }

    public void Play(bool Used)
    {
        // The coin check runs only after confirmation; if the player cannot pay, nothing happens
        // and the tile stays usable.
        if(Used && GoldController.Instance.UseCoin(50))
        {
            GameFacade.Instance.GetEnemyController().KillAllEnemy();
            grid.gameObject.SetActive(false);
            GameFacade.Instance.PlaySound("胜利天平");
        }
    }
}
