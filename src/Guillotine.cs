/*
 * Guillotine trap that runs when the player enters its tile. After the shared entry step it plays
 * the blade animation. Unless the dodge passive succeeds, it then deals one point of magic damage,
 * plays a sound and shakes the screen.
 */
using UnityEngine;

public class Guillotine : IBaseTrap
{
    static bool hasIntroduce;
    
    public Guillotine()
    {
        spriteName = "Guillotine";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG3";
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

    public override void OnEnter()
    {
        base.OnEnter();
        // The animation is spawned before the dodge roll, so it plays even on a dodge; only a hit
        // parents it to the grid.
        GameObject guillotineAnim = GameFacade.Instance.GetAnim(AnimType.GuillotineAnim, grid.transform.position);

        // Passive entry 4 is a percent dodge chance, checked against a roll from 0 to 99.
        int dodge = DataController.PassiveList[4].GetEffectValue;
        int roll = Random.Range(0, 100);
        if (dodge > roll)
        {
            GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"), grid.transform.position, Color.white);
            return;
        }

        Player player = GameFacade.Instance.player;
        player.TakeMagicDamage(1);
        guillotineAnim.transform.SetParent(grid.transform);
        GameFacade.Instance.PlaySound("断头台");
        GameFacade.Instance.ShakeGame();
    }
}
