/*
 * Detect-glass trap tile that, once the player confirms and pays 10 coins, reveals the key and
 * hides itself. OnClick opens the trap panel, and PanelCallback receives the player's choice.
 */
using UnityEngine;

public class DetectGlass : IBaseTrap
{
    static bool hasIntroduce;
    
    public DetectGlass()
    {
        spriteName = "DetectGlass";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG10";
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
        GameFacade.Instance.ShowTrapPanel(TrapName.DetectGlass, PanelCallback);
    }

    public void PanelCallback(bool User)
    {
        // The && short-circuits, so coins are spent only when the player confirmed; if UseCoin
        // returns false, the tile stays and can be clicked again.
        if(User && GoldController.Instance.UseCoin(10))
        {
            GameFacade.Instance.ShowKey();
            grid.gameObject.SetActive(false);
        }
    }
}
