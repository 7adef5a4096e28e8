/*
 * Miasma trap that runs when the player enters its tile: after the shared entry step it rolls the
 * dodge passive, and if that roll fails it poisons the player.
 */
using UnityEngine;

public class Miasma : IBaseTrap
{
    static bool hasIntroduce;
    
    public Miasma()
    {
        spriteName = "Miasma";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG4";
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
        // Passive entry 4 is a percent dodge chance: a value of 25 dodges on rolls 0 to 24 out of
        // 0 to 99, showing a message and skipping the poison.
        int dodge = DataController.PassiveList[4].GetEffectValue;
        int roll = Random.Range(0, 100);
        if (dodge > roll)
        {
            GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"), grid.transform.position, Color.white);
            return;
        }
        Player player = GameFacade.Instance.player;
        player.PutBuff(new Poison(player));
    }
}
