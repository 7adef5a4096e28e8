/*
 * Character selection screen with saved progress per character. Load reads a PlayerLevelData array
 * from PlayerPrefs, or builds defaults with only slot 0 unlocked. ShowPlayer(index) fills every
 * label, icon, unlock widget and stat for that slot and stores it in CurIndex. Ad rewards,
 * gold-bought level-ups and purchases change the current entry, then Save and redraw. Init must
 * run before any member that reads ownedPlayer, which stays null until Load. OldIndex holds the
 * last confirmed slot so Back can undo browsing.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Saved progress for one character. Level starts at 1 and Exp is a 0..1 fraction of the bar toward
/// the next level. Unlock decides which unlock widgets ShowPlayer displays.
/// </summary>
[Serializable]
public class PlayerLevelData
{
    public int Level=1;
    public float Exp;
    public bool Unlock;
}

public class SelectPlayerPanel : MonoBehaviour
{
    //UI控件引用
    public Image playerImage;
    public Image skill1Icon;
    public Image skill2Icon;
    public Image Level;

    public Text playerDesText;
    public Text ATKText;
    public Text HPText;
    public Text ArmorText;
    public Text DoageText;
    public Text CritText;
    public Text SkillText;
    public Text NamText;
    public Text levelText;
    public Text GoldText;

    /// <summary>
    /// One entry per character in slot order; slot i belongs to character ID 1001 + i.
    /// </summary>
    private DataArray<PlayerLevelData> ownedPlayer;



    public Sprite[] playerSprites;

    public GameObject SkillDesGo;
    public GameObject UnlockShowGo;
    public GameObject UnlockByFloorGo;
    public GameObject UnlockByBuyGo;
    public GameObject UpGo;



    public GameObject rightButton;
    public GameObject leftButton;


    //当前角色
    private int CurIndex;
    private int OldIndex;

    private string skill1Key;
    private string skill2Key;

    public Text buyText;
    public Text expText;

    //角色等级和经验保存
    const string savePlayerData = "ownedRole";

    /// <summary>
    /// Reads through CurIndex, so it refers to whichever slot was last stored there.
    /// </summary>
    private PlayerLevelData CurPlayerLevelData=>ownedPlayer.ListInfo[CurIndex];

    /// <summary>
    /// Slot 0 gives ID 1001 and slot 2 gives 1003; GetLevel applies the reverse mapping.
    /// </summary>
    public int SelectPlayerID=>CurIndex+1001;

    /// <summary>
    /// The buy label is set once. English gets the dollar price; every other language gets the yuan
    /// text.
    /// </summary>
    private void Start()
    {
        if (LocalizationManager.Instance.languageType==LanguageType.English)
        {
            buyText.text = "$0.99 to unlock";
        }
        else
        {
            buyText.text = "￥6 解锁";
        }
    }

    public void Init()
    {
        Load();
        ShowPlayer(0);
    }

    public void Show()
    {
        GameFacade.Instance.PlaySound("按键");
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each of the three slots has fixed skill keys, icons and name keys. Slot 0 is always shown as
    /// unlocked, slot 1 offers the floor-unlock widget while locked, and slot 2 offers the buy
    /// widget. The arrow buttons hide at the first and last slot. An index outside 0..2 skips the
    /// switch but still fills the shared fields below.
    /// </summary>
    private void ShowPlayer(int Index)
    {
        PlayerLevelData levelData = ownedPlayer.ListInfo[Index];
        switch(Index)
        {
            case 0:
                skill1Key = "ZJJN2";
                skill2Key = "ZJJN1";
                skill1Icon.sprite = DataController.GetSprite("利爪");
                skill2Icon.sprite = DataController.GetSprite("恢复");
                NamText.text = LocalizationManager.Instance.GetValue("ZJSM1");
                playerDesText.text = LocalizationManager.Instance.GetValue("ZJSM2");
                UnlockShowGo.SetActive(true);
                UnlockByFloorGo.SetActive(false);
                UnlockByBuyGo.SetActive(false);
                leftButton.SetActive(false);
                rightButton.SetActive(true);
                break;

            case 1:
                skill1Key = "ZJJN4";
                skill2Key = "ZJJN3";
                skill1Icon.sprite = DataController.GetSprite("忍耐");
                skill2Icon.sprite = DataController.GetSprite("嗅觉灵敏");
                NamText.text = LocalizationManager.Instance.GetValue("ZJSM3");
                playerDesText.text = LocalizationManager.Instance.GetValue("ZJSM4");
                if(levelData.Unlock)
                {
                    UnlockShowGo.SetActive(true);
                    UnlockByFloorGo.SetActive(false);
                }
                else
                {
                    UnlockShowGo.SetActive(false);
                    UnlockByFloorGo.SetActive(true);
                }
                UnlockByBuyGo.SetActive(false);
                leftButton.SetActive(true);
                rightButton.SetActive(true);
                break;

            case 2:
                skill1Key = "ZJJN6";
                skill2Key = "ZJJN5";
                skill1Icon.sprite = DataController.GetSprite("毁灭箭");
                skill2Icon.sprite = DataController.GetSprite("好人缘");
                NamText.text = LocalizationManager.Instance.GetValue("ZJSM5");
                playerDesText.text = LocalizationManager.Instance.GetValue("ZJSM6");
                if (levelData.Unlock)
                {
                    UnlockShowGo.SetActive(true);
                    UnlockByBuyGo.SetActive(false);
                }
                else
                {
                    UnlockShowGo.SetActive(false);
                    UnlockByBuyGo.SetActive(true);
                }
                UnlockByFloorGo.SetActive(false);
                leftButton.SetActive(true);
                rightButton.SetActive(false);
                break;
            default:break;
        }

        // Level 10 is the cap: the upgrade button and the exp percentage are hidden there.
        if (CurPlayerLevelData.Level==10)
        {
            UpGo.SetActive(false);
            expText.gameObject.SetActive(false);
        }
        else
        {
            UpGo.SetActive(true);
            expText.gameObject.SetActive(true);
        }

        // The gold cost scales with the missing part of the bar. Exp 0.3 gives round(0.7 * 200) =
        // 140 gold, and an empty bar costs 200.
        int gold = Mathf.RoundToInt((1 - CurPlayerLevelData.Exp) * 200);
        GoldText.text = gold+string.Empty;

        // Exp 0.45 shows "45%", and the fill bar tweens to the same fraction over 0.15 s.
        expText.text = Mathf.RoundToInt(levelData.Exp * 100) + "%";
        Level.DOFillAmount(levelData.Exp,0.15f);
        levelText.text = ownedPlayer.ListInfo[Index].Level + string.Empty;
        SkillDesGo.SetActive(false);

        // Base stats are fetched by character ID, and LevelUp is given the saved level before the
        // stats are written to the labels.
        PlayerAttr playerAttr = DataController.GetPlayerAttr(SelectPlayerID);
        playerAttr.LevelUp(CurPlayerLevelData.Level);

        CurIndex = Index;
        playerImage.sprite = playerSprites[Index];
        ATKText.text = playerAttr.Attack +string.Empty;
        ArmorText.text = playerAttr.Armor + string.Empty;
        HPText.text = playerAttr.HPMax + string.Empty;
        CritText.text = playerAttr.Crit + string.Empty;
        DoageText.text = playerAttr.Dodge + string.Empty;
    }

    /// <summary>
    /// Confirms the choice: the current slot becomes the one Back returns to.
    /// </summary>
    public void OnClickDecideButton()
    {
        OldIndex = CurIndex;
        GameFacade.Instance.PlaySound("按键");
        Hide();
    }
    /// <summary>
    /// Reverts browsing to the last confirmed slot and redraws it before hiding.
    /// </summary>
    public void OnClickBackButton()
    {
        CurIndex = OldIndex;
        ShowPlayer(CurIndex);
        GameFacade.Instance.PlaySound("关闭按键");
        Hide();
    }
    public void OnClickLeftButton()
    {
        GameFacade.Instance.PlaySound("按键");
        // The sound plays even when the move is blocked at the first slot.
        if (CurIndex <= 0)
            return;
        CurIndex -= 1;
        ShowPlayer(CurIndex);
    }
    public void OnClickRightButton()
    {
        GameFacade.Instance.PlaySound("按键");
        // Stops at the last slot, so CurIndex stays within the saved array.
        if (CurIndex >= ownedPlayer.ListInfo.Length-1)
            return;
        CurIndex += 1;
        ShowPlayer(CurIndex);
    }

    /// <summary>
    /// Saved data wins whenever the key exists. Otherwise one fresh entry is made per character
    /// count from DataController (Level 1, Exp 0, locked), and slot 0 is unlocked. Nothing is
    /// written until a later Save call.
    /// </summary>
    private void Load()
    {
        if (PlayerPrefs.HasKey(savePlayerData))
        {
            ownedPlayer = SaveHalper.LoadObj<DataArray<PlayerLevelData>>(savePlayerData);
        }
        else
        {
            ownedPlayer = new DataArray<PlayerLevelData>();
            ownedPlayer.ListInfo = new PlayerLevelData[DataController.PlayerDictCount];
            for (int i = 0; i < ownedPlayer.ListInfo.Length; i++)
            {
                ownedPlayer.ListInfo[i] = new PlayerLevelData();
            }
            ownedPlayer.ListInfo[0].Unlock = true;
        }
    }

    private void Save()
    {
        SaveHalper.SaveObj(savePlayerData,ownedPlayer);
    }

    public void OnClickSkill1()
    {
        SkillDesGo.SetActive(true);
        SkillText.text = LocalizationManager.Instance.GetValue(skill1Key);
    }
    public void OnClickSkill2()
    {
        SkillDesGo.SetActive(true);
        SkillText.text = LocalizationManager.Instance.GetValue(skill2Key);
    }

    /// <summary>
    /// Persists at once, then redraws the slot currently shown, which need not be Index.
    /// </summary>
    public void UnlockPlayer(int Index)
    {
        ownedPlayer.ListInfo[Index].Unlock = true;

        Save();

        ShowPlayer(CurIndex);
    }

    /// <summary>
    /// Each reward adds 0.1 to the bar. The 0.97 threshold absorbs float drift: after nine rewards
    /// Exp is about 0.9, and the tenth brings it to about 1.0, which triggers UpLevel.
    /// </summary>
    public void GetExp()
    {
        CurPlayerLevelData.Exp += 0.1f;
        if (CurPlayerLevelData.Exp >0.97)
        {
            UpLevel();
        }
        else
        {
            ShowPlayer(CurIndex);
        }
        Save();
    }

    /// <summary>
    /// Raises the level by one and resets Exp to 0, discarding any surplus, then redraws and saves.
    /// </summary>
    public void UpLevel()
    {
        CurPlayerLevelData.Level+=1;
        CurPlayerLevelData.Exp = 0f;
        ShowPlayer(CurIndex);
        Save();
    }

    /// <summary>
    /// Purely visual, and skipped while the panel is hidden. Exp exactly 0 is read as a fresh
    /// level-up: the bar jumps to 0.9 and drains to 0 while the level label pulses. Otherwise the
    /// bar is rewound by the 0.1 one reward adds and tweened back up while the percentage pulses.
    /// Six 0.1 s yoyo loops is an even count, so the scale ends where it started.
    /// </summary>
    public void ExpAnim()
    {
        if (!gameObject.activeSelf)
            return;
        if (CurPlayerLevelData.Exp.Equals(0f))
        {
            levelText.transform.DOScale(1.3f, 0.1f).SetLoops(6, LoopType.Yoyo);
            Level.fillAmount = 0.9f;
            Level.DOFillAmount(CurPlayerLevelData.Exp, 0.15f);
        }
        else
        {
            Level.fillAmount = (Level.fillAmount - 0.1f);
            Level.DOFillAmount(CurPlayerLevelData.Exp, 0.15f);
            expText.transform.DOScale(1.3f, 0.1f).SetLoops(6, LoopType.Yoyo);
        }
    }

    public void OnClickLookAds()
    {
        GameFacade.Instance.PlaySound("按键");
        AdmobInterface.instance.ShowRewardVideo(GetExp);
    }

    public void OnClickGoldButton()
    {
        // Uses the same formula as the cost label. On success the spent gold is saved before the
        // level rises; on failure the shop panel opens.
        int gold = Mathf.RoundToInt((1 - CurPlayerLevelData.Exp) * 200);
        if(GoldController.Instance.UseCoin(gold ))
        {
            GoldController.Instance.Save();
            UpLevel();
        }
        else
        {
            GameFacade.Instance.ShowShopPanel();
        }
        GameFacade.Instance.PlaySound("按键");
    }

    /// <summary>
    /// Reverse of SelectPlayerID: ID 1002 maps to slot 1. An ID outside the saved range throws
    /// IndexOutOfRangeException.
    /// </summary>
    public int GetLevel(int ID)
    {
        int Index=ID- 1001;
        return ownedPlayer.ListInfo[Index].Level;
    }

    /// <summary>
    /// Shows the rotating mask during a purchase. Any pending hide is cancelled first, and a hide
    /// is scheduled after 10 s in case no purchase callback arrives.
    /// </summary>
    public void ShowWaitPanel()
    {
        GameFacade.Instance.PlaySound("按键");
        CancelInvoke("HideWaitPanel");
        GameFacade.Instance.ShowRotateMask();
        Invoke("HideWaitPanel",10);
    }

    private void HideWaitPanel()
    {
        // CancelInvoke() without arguments cancels every pending Invoke on this behaviour, so the
        // 10 s hide cannot fire after a callback has already hidden the mask.
        CancelInvoke();
        GameFacade.Instance.HideRotateMask();
    }

    /// <summary>
    /// A completed purchase unlocks slot 2, the slot whose unlock widget is the buy option.
    /// </summary>
    public void OnPurchaseCompleteRabbit(Product product)
    {
        UnlockPlayer(2);
        HideWaitPanel();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        HideWaitPanel();
    }
}
