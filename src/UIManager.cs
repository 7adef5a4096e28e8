/*
 * Keeps one BasePanel per UIPanelName, keyed by the panel's class name, and forwards game calls to
 * those panels. Start must run before anything else, since it fills panelDict and every wrapper
 * looks its panel up there on each call. Only ShowPanel and PopPanel touch panelStack. Wrappers
 * that call a panel's own Show, such as ShowSystem or the popup methods, leave the stack
 * unchanged. The mask methods drive full-screen overlays found by name under the facade.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Finds the panels under the facade and shows them. StartPanel, SelectPanel and GamePanel are
/// screens; the other panels opened through ShowPanel stack over the current screen.
/// </summary>
public class UIManager : IBaseManager
{
    const string AppraiseURL = "market://details";
    Dictionary<UIPanelName, BasePanel> panelDict = new Dictionary<UIPanelName, BasePanel>();
    /// <summary>
    /// Holds overlay panels in the order shown, newest on top; screens are never pushed, and a
    /// screen change empties it.
    /// </summary>
    Stack<BasePanel> panelStack = new Stack<BasePanel>();
    Image blackMask;
    GameObject rotateMask;
    RedMask redMask;

    /// <summary>
    /// Both properties read from GamePanel, so they work only after Start has registered it.
    /// </summary>
    public Transform playerPoint
    {
        get { return GetPanel<GamePanel>().playerPoint; }
    }
    public Transform buffGird
    {
        get { return GetPanel<GamePanel>().buffGrid; }
    }

    public UIManager(GameFacade facade) : base(facade)
    {
    }

    /// <summary>
    /// Each panel is switched on and off once so that its Awake has run before anything calls it.
    /// </summary>
    public override void Start()
    {
        foreach (var panel in facade.GetComponentsInChildren<BasePanel>(true))
        {
            panel.UIManager = this;
            // The class name must be a UIPanelName member or Enum.Parse throws; a second panel of
            // the same class makes Add throw.
            panelDict.Add((UIPanelName)Enum.Parse(typeof(UIPanelName), panel.GetType().Name), panel);
            panel.gameObject.SetActive(true);
            panel.gameObject.SetActive(false);
        }
        // Both masks must be direct children with exactly these names, or these lines throw.
        blackMask = facade.transform.Find("BlackMask").GetComponent<Image>();
        rotateMask = facade.transform.Find("RotateMask").gameObject;
        redMask = facade.GetComponentInChildren<RedMask>(true);
        // StartPanel is shown last, after every panel is registered and hidden.
        ShowPanel(UIPanelName.StartPanel);
    }

    /// <summary>
    /// Parses T's class name to a UIPanelName on every call; an unknown name throws.
    /// </summary>
    T GetPanel<T>() where T : BasePanel
    {
        return panelDict[(UIPanelName)Enum.Parse(typeof(UIPanelName), typeof(T).Name)] as T;
    }

    public void ShowPanel(UIPanelName panelName)
    {
        BasePanel panel = panelDict[panelName];
        // A screen hides every panel, stacked ones included, and clears the stack without pushing
        // itself, so PopPanel never reaches it.
        if (panelName == UIPanelName.StartPanel || panelName == UIPanelName.SelectPanel || panelName == UIPanelName.GamePanel)
        {
            foreach (var item in panelDict.Values)
            {
                item.gameObject.SetActive(false);
            }
            panelStack.Clear();
        }
        else if (panelStack.Contains(panel))
        {
            // Showing a panel already on the stack pops and hides everything above it and leaves
            // it on top. With A, B, C stacked, showing A hides C and B.
            while (panelStack.Peek() != panel)
            {
                panelStack.Pop().gameObject.SetActive(false);
            }
        }
        else
        {
            // A new overlay goes on top; the panels below stay active.
            panelStack.Push(panel);
        }
        // Show runs in every branch, even for a panel that was already on top.
        panel.Show();
    }

    /// <summary>
    /// Only hides the top panel and does not show the one below again; an empty stack does nothing.
    /// </summary>
    public void PopPanel()
    {
        if (panelStack.Count > 0)
        {
            panelStack.Pop().gameObject.SetActive(false);
        }
    }

    #region Mask

    public void ShowBlackMask()
    {
        // Alpha is forced to 1 first, so the fade always runs from opaque black to clear over 0.5
        // seconds.
        blackMask.color = Color.black;
        blackMask.DOFade(0, 0.5f);
    }

    public void ShowRotateMask()
    {
        rotateMask.SetActive(true);
    }

    public void HideRotateMask()
    {
        rotateMask.SetActive(false);
    }

    public void ShowRed()
    {
        redMask.Show();
    }

    public void ShowAppraisePanel()
    {
        Application.OpenURL(AppraiseURL);
    }
    #endregion

    #region GamePanel

    public void InitPlayer(Player player)
    {
        GamePanel gamePanel = GetPanel<GamePanel>();
        gamePanel.InitPlayerShow(player);
        gamePanel.ShowMeatNum(player.MeatCount);
        gamePanel.CDSkill2();
    }

    public void ShowPlayerAttr()
    {
        GetPanel<GamePanel>().ShowPlayerAttr();
    }

    public void ShowMeatNum(int num)
    {
        GetPanel<GamePanel>().ShowMeatNum(num);
    }

    public void ShowFace(Sprite sprite)
    {
        GetPanel<GamePanel>().ShowFace(sprite);
    }

    public void ShockAttrText(int index)
    {
        GetPanel<GamePanel>().ShockAttrText(index);
    }

    public void CDSkill1()
    {
        GetPanel<GamePanel>().CDSkill1();
    }

    public void CDSkill2()
    {
        GetPanel<GamePanel>().CDSkill2();
    }

    public void ShowSystem()
    {
        // Bypasses ShowPanel, so nothing is pushed here.
        GetPanel<SystemPanel>().Show();
    }
    #endregion

    #region KnapsackPanel

    public void ShopKnapsack()
    {
        // The same KnapsackPanel is shown with true here and with false from ShowShop.
        GetPanel<KnapsackPanel>().Show(true);
    }

    public void ShowShop()
    {
        GetPanel<KnapsackPanel>().Show(false);
    }

    public void InitShopItem(bool isItem)
    {
        GetPanel<KnapsackPanel>().InitShopItem(isItem);
    }

    public void UseItem(KnapsackItem item)
    {
        GetPanel<KnapsackPanel>().UseItem(item);
    }

    public void GetItem(KnapsackItem item)
    {
        GetPanel<KnapsackPanel>().GetItem(item);
    }

    public void LoadEquip(KnapsackItem item)
    {
        GetPanel<KnapsackPanel>().LoadEquip(item);
    }

    public SaveItem[] GetAllItemData()
    {
        // Returns the knapsack's contents as SaveItem records.
        return GetPanel<KnapsackPanel>().GetAllItemData();
    }

    public void BreakRandomEquip()
    {
        GetPanel<KnapsackPanel>().BreakRandomEquip();
    }

    public void ClearKnapsack()
    {
        GetPanel<KnapsackPanel>().Clear();
    }
    #endregion

    #region SelectPanel

    public void UnlockPlayer(int Index)
    {
        GetPanel<SelectPanel>().UnlockPlayer(Index);
    }

    public int GetLevel(int ID)
    {
        return GetPanel<SelectPanel>().GetLevel(ID);
    }

    public void GetExp()
    {
        GetPanel<SelectPanel>().GetExp();
    }

    public void ExpAnim()
    {
        GetPanel<SelectPanel>().ExpAnim();
    }
    #endregion

    #region 弹出面板

    public void ShowEndPane(StageName stageName, int floor, int eliteNum, int bossNum, int killNum, bool isDead)
    {
        GetPanel<EndPanel>().Show(stageName, floor, eliteNum, bossNum, killNum, isDead);
    }

    public void ShowNPCPanel(StageData data)
    {
        GetPanel<NPCPanel>().Show(data);
    }

    public void StartSelectTarget(Action<GroundItem> callBack)
    {
        GetPanel<SelectTargetPanel>().Show(callBack);
    }

    public void ShowDesPanel(string key)
    {
        GetPanel<ShowDesPanel>().Show(key);
    }

    public void ShowTriggerUI(TriggerItem item)
    {
        GetPanel<TriggerUIPanel>().Show(item);
    }

    public void ShowTrapPanel(TrapName trapName, Action<bool> callBack)
    {
        GetPanel<TrapSecletPanel>().Show(trapName, callBack);
    }

    public void ShowArrowPanel(Action<Direction> callBack, Vector3 pos)
    {
        GetPanel<ArrowPanel>().ShowPanel(callBack, pos);
    }

    public void ShowRelivePanel()
    {
        // Goes through ShowPanel, so the relive panel is pushed as an overlay on the current
        // screen.
        ShowPanel(UIPanelName.RelivePanel);
    }

    public void HideRelivePanel()
    {
        // Pops whatever is on top, which is the relive panel only if nothing was pushed after it.
        PopPanel();
    }
    #endregion
}
