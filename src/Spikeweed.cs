/*
 * Spike trap that runs when the player enters its tile. After the shared entry step and a dodge
 * roll, it starts a coroutine that hides the grid and waits 0.4 seconds. The coroutine then plays
 * a sound, applies Bleed and shows the grid again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 地刺
/// </summary>
public class Spikeweed : IBaseTrap
{
    static bool hasIntroduce;

    public Spikeweed()
    {
        spriteName = "Spikeweed";
        sprite = DataController.GetSprite(spriteName);
        DesKey = "XJJG1";
    }

    protected override bool HasIntroduce
    {
        get
        {

            if(hasIntroduce == false)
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
        int dodge = DataController.PassiveList[4].GetEffectValue;
        int roll = Random.Range(0, 100);
        if (dodge > roll)
        {
            GameFacade.Instance.ShowMessage(LocalizationManager.Instance.GetValue("Dodge"), grid.transform.position, Color.white);
            return;
        }
        // IBaseTrap is not a MonoBehaviour, so the coroutine is started through
        // GameFacade.PlayCoroutine.
        GameFacade.Instance.PlayCoroutine(Show());
    }

    IEnumerator Show()
    {
        // The grid stays hidden through the 0.4 second wait, and the Bleed buff is applied only
        // after it.
        grid.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.4f);
        Player player = GameFacade.Instance.player;
        GameFacade.Instance.PlaySound("地刺");
        player.PutBuff(new Bleed(player));
        grid.gameObject.SetActive(true);
    }
}
