/*
 * Lobby panel shown before a stage. Awake loads the character selector, and Start fills the
 * passive-upgrade rows and keeps the gold counter updated through GoldController.OnChangeGold.
 * Upgrades spend gold and raise levels in DataController.PassiveList. Entering a stage zooms the
 * panel, starts the stage through GameFacade with stageName and the selected character ID, then
 * shows either the intro panel on the first game or the game panel after one second. The remaining
 * public methods forward to SelectPlayerPanel.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectPanel : BasePanel
{
    public GameObject PassivePanel;
    public GameObject banner;
    public SelectPlayerPanel playerPanel;
    public Text[] skillDesTexts;
    public Text[] expendText;
    public Button[] upButtons;
    public StageName stageName;

    public SelectDifficulty sd;

    public Text diamandText;

    /// <summary>
    /// Init runs in Awake so the saved character data is loaded before Start or any caller of
    /// GetLevel or GetExp needs it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        playerPanel.Init();
    }

    void Start()
    {
        // Rows are matched by index: skillDesTexts[i], expendText[i], upButtons[i] and
        // PassiveList[i] describe the same passive. PassiveList needs at least as many entries as
        // skillDesTexts.
        for (int i = 0; i < skillDesTexts.Length; i++)
        {
            UpDateShowPassive(i);
        }
        // The label is filled before subscribing, so it is correct even if no change event ever
        // fires.
        diamandText.text = GoldController.Instance.Gold + string.Empty;
        GoldController.Instance.OnChangeGold += OnDiaMondChange;
    }

    private void OnDiaMondChange(int num)
    {
        diamandText.text = num.ToString();
    }
    /// <summary>
    /// num is the row index. On a successful payment the gold and the passive level are both saved
    /// before the row is redrawn; otherwise the shop opens.
    /// </summary>
    public void OnClickUpgrade(int num)
    {
        if(GoldController.Instance.UseCoin(DataController.PassiveList[num].GetExpend))
        {
            GoldController.Instance.Save();
            GameFacade.Instance.PlaySound("升级");
            DataController.PassiveList[num].Level += 1;
            DataController.SavePassiveLevel();
            UpDateShowPassive(num);
        }
        else
        {
            uiManager.ShowPanel(UIPanelName.ShopPanel);
        }
    }

    private void UpDateShowPassive(int num)
    {
        PassiveItem item = DataController.PassiveList[num];
        skillDesTexts[num].text = item.GetDes;
        // Level 5 is the cap: the cost reads MAX and the button is disabled. Nothing in this panel
        // enables it again.
        if(item.Level >= 5)
        {
            expendText[num].text = "MAX";
            upButtons[num].interactable = false;
        }
        else
        {
            expendText[num].text = item.GetExpend + string.Empty;
        }
    }

    public void OnClickEnterStage()
    {
        // Stops further clicks on this panel while the transition runs.
        canvasGroup.blocksRaycasts = false;
        EnterStage();
    }

    public void EnterStage()
    {
        GameFacade.Instance.PlaySound("传送门");
        StartCoroutine(EnterStageCoroutine());
    }

    private IEnumerator EnterStageCoroutine()
    {
        // The 1 s zoom matches the one-second wait below, so the black mask appears as the zoom
        // ends.
        transform.DOScale(3, 1).SetEase(Ease.Linear);

        GameFacade.Instance.EnterStage(stageName, playerPanel.SelectPlayerID);

        // On the first game the intro panel appears instead and the flag is cleared, so this
        // happens once. The coroutine then ends without the black mask or the game panel.
        if (SaveController.Instance.FirstGame())
        {
            uiManager.ShowPanel(UIPanelName.IntroductionPanel);
            SaveController.Instance.SetNotFirstGame();
            yield break;
        }

        yield return new WaitForSeconds(1f);
        //动画播放完弹出黑幕
        GameFacade.Instance.ShowBlackMask();
        uiManager.ShowPanel(UIPanelName.GamePanel);
    }

    public void OnClickSkillButton()
    {
        GameFacade.Instance.PlaySound("按键");
        PassivePanel.SetActive(true);
    }
    public void OnClickHideSkillPanel()
    {
        GameFacade.Instance.PlaySound("关闭按键");
        PassivePanel.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        // Undoes the 3x zoom left by an earlier stage entry.
        transform.localScale = Vector3.one;
        // The banner appears only when saved game data exists.
        if(SaveController.Instance.HasData)
        {
            banner.gameObject.SetActive(true);
        }
        else
        {
            banner.gameObject.SetActive(false);
        }
    }

    public void GetExp()
    {
        playerPanel.GetExp();
    }

    public int GetLevel(int ID)
    {
        return playerPanel.GetLevel(ID);
    }


    public void UnlockPlayer(int Index)
    {
        playerPanel.UnlockPlayer(Index);
    }

    public void OnClickLeardButton()
    {
        GameFacade.Instance.PlaySound("按键");
    }

    public void ExpAnim()
    {
        playerPanel.ExpAnim();
    }
}
