/*
 * Shows the end-of-run summary and grants the run's diamond reward. Show resets the panel, plays
 * one of two sounds depending on isDead, and starts the ShowPanel coroutine. The coroutine reveals
 * the counters one by one, computes the reward from them, then enables the OK button. OnClickOK
 * returns to the select panel, ends the game and clears the save, in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EndPanel : BasePanel 
{

   
    public NumberJump floorCountText, eliteCountText, bossCountText, KillCountText, diamondText;
    public Button button;
    public void Show(StageName stageName, int floorCount, int eliteCount, int bossCount,int KillCount, bool isDead)
    {
        // The OK button stays hidden until the coroutine finishes granting diamonds, so the player
        // cannot leave before the reward is paid.
        button.gameObject.SetActive(false);
        gameObject.SetActive(true);

        if (isDead)
        {
            GameFacade.Instance.PlaySound("玩家死亡");
        }
        else
        {
            GameFacade.Instance.PlaySound("通关");
        }
        transform.SetAsLastSibling();
        StartCoroutine(ShowPanel(stageName,floorCount,eliteCount,bossCount,KillCount));
    }
    /// <summary>
    /// Each counter starts 0.3 seconds after the previous one; the diamond count follows one second
    /// after the kill counter.
    /// </summary>
    public IEnumerator ShowPanel(StageName stageName,int floorCount, int eliteCount, int bossCount,int KillCount)
    {
        yield return new WaitForSeconds(0.3f);
        floorCountText.JumpNumber(floorCount, 1);
        yield return new WaitForSeconds(0.3f);
        bossCountText.JumpNumber(bossCount, 1);
        yield return new WaitForSeconds(0.3f);
        eliteCountText.JumpNumber(eliteCount, 1);
        yield return new WaitForSeconds(0.3f);
        KillCountText.JumpNumber(KillCount, 1);
        gameObject.SetActive(true);
        int diamondNum = 0;
        // Integer division drops remainders. For example, Normal with floor 7, kills 25, elite 2
        // and boss 1 gives 3+2+2+2 = 9; Difficulty with the same run gives 7+5+2+2 = 16. Any other
        // stage leaves 0.
        switch (stageName)
        {
            case StageName.Normal:
                diamondNum = floorCount / 2 + KillCount / 10 + eliteCount + bossCount * 2;
                break;
            case StageName.Difficulty:
                diamondNum = floorCount +KillCount/5+ eliteCount + bossCount*2;
                break;
            default:
                break;
        }
        // A run that earns nothing, or any stage outside the two cases, still pays one diamond.
        if (diamondNum==0)
        {
            diamondNum = 1;
        }
        yield return new WaitForSeconds(1);
        button.gameObject.SetActive(true);
        diamondText.JumpNumber(diamondNum, 1);
        GoldController.Instance.PlusCoin(diamondNum, true); 
    }
    public void OnClickOK()
    {
        GameFacade.Instance.PlaySound("按键");
        gameObject.SetActive(false);
        uiManager.ShowPanel(UIPanelName.SelectPanel);
        GameFacade.Instance.EndGame();
        SaveController.Instance.Clear();
    }
}
