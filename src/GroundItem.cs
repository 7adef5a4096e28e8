/*
 * One floor tile, with a dark mask and an optional vessel held in its context child. Its State
 * goes from Black (covered) to CanClick when a neighbour opens, to Open when it is clicked or
 * force-opened, and to EnemyNear while adjacent enemies lock it. The stage manager must be set
 * before any click or open, because opening reports to it and asks it to make neighbours
 * clickable. Awake builds the click button on the mask.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GroundItem : MonoBehaviour
{
    public Sprite[] maskSprite;
    public Coordinate coo;
    public bool Emtpy;
    /// <summary>
    /// Dark tint of a covered tile. OnNearEnemyDead compares the mask's red channel, 0.3 here and 1
    /// for white, to decide which state to return to.
    /// </summary>
    public static readonly Color maskColor = new Color(0.3f, 0.3f, 0.3f, 1);

    public GroundState State { get; private set; }

    private IVessel vessel;
    /// <summary>
    /// Counts the adjacent enemies locking this tile; the lock is released only when the count
    /// falls back to zero.
    /// </summary>
    private int nearEnemyCount = 0;
    public IVessel Vessel { get { return vessel; } }

    private GameObject mask;
    private Image maskImage;
    private Button maskButton;
    private Image overMask;
    private Image FadeMask;
    private Transform context;

    private StageManager stageManager;
    public StageManager StageManager
    {
        set { stageManager = value; }
    }

    void Awake()
    {
        mask = transform.Find("Mask").gameObject;
        overMask = transform.Find("Mask/OverMask").GetComponent<Image>();
        FadeMask = transform.Find("Mask/Fade").GetComponent<Image>();
        maskButton = mask.AddComponent<Button>();
        maskImage = mask.GetComponent<Image>();
        maskButton.onClick.AddListener(OnClickMask);
        maskButton.transition = Selectable.Transition.None;
        context = transform.Find("context");
    }

    /// <summary>
    /// Returns the tile to covered, unlocked and empty, hides any vessel it held and picks a random
    /// mask sprite.
    /// </summary>
    public void Reset()
    {
        nearEnemyCount = 0;
        State = GroundState.Black;
        if (vessel != null)
        {
            vessel.gameObject.SetActive(false);
        }
        vessel = null;
        mask.SetActive(true);
        Emtpy = true;
        maskImage.color = maskColor;
        maskImage.sprite = maskSprite[UnityEngine.Random.Range(0, maskSprite.Length)];
        overMask.gameObject.SetActive(false);
        FadeMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Parents the vessel under the context child at its origin and links it back to this tile; the
    /// vessel's active state is left as it is.
    /// </summary>
    public void SetContext(IVessel vessel)
    {
        Emtpy = false;
        this.vessel = vessel;
        vessel.groundItem = this;
        vessel.transform.SetParent(context);
        vessel.transform.localPosition = Vector3.zero;
    }
    public void ClearContext()
    {
        Emtpy = true;
        if (vessel != null)
        {
            vessel.gameObject.SetActive(false);
        }
        vessel = null;
    }

    void ShowOverMask()
    {
        overMask.transform.localScale = Vector3.zero;
        overMask.transform.DOScale(1, 0.2f);
        overMask.gameObject.SetActive(true);
    }

    public void ShowFadeImage(Sprite sprite)
    {
        FadeMask.sprite = sprite;
        FadeMask.gameObject.SetActive(true);
    }

    void HideOverMask()
    {
        overMask.transform.DOScale(0, 0.2f);
    }
    public void OnClickMask()
    {
        // Only clickable tiles react; covered, open and enemy-locked tiles ignore the click.
        if (State == GroundState.CanClick)
        {
            // Random ints from 1 to 3 choose the flip sound.
            int i = UnityEngine.Random.Range(1, 4);
            GameFacade.Instance.PlaySound("翻方块" + i);
            // A tile with a vessel lets the vessel handle the entry; an empty tile spreads
            // clickability to its neighbours.
            if (vessel != null)
            {
                vessel.OnEnterStage();
            }
            else
            {
                stageManager.SetNearGridCanClick(this);
            }
            SetOpen(true);
            // Counts as a player turn, unlike StrongOpen.
            stageManager.OnPlayerAction();
        }
    }
    /// <summary>
    /// Opens the tile without a click and without counting a player turn. A tile that is still
    /// Black is left as it is. The tile is marked open before the vessel's entry runs.
    /// </summary>
    public void StrongOpen(bool needShow)
    {
        if(this.State == GroundState.Black)
        {
            return;
        }
        SetOpen(needShow);
        if (vessel != null)
        {
            vessel.OnEnterStage();
        }
        else
        {
            stageManager.SetNearGridCanClick(this);
        }
    }

    public void SetNearCanClick()
    {
        stageManager.SetNearGridCanClick(this);
    }

    void SetOpen(bool needShow)
    {
        State = GroundState.Open;
        mask.SetActive(false);
        stageManager.PlusOpenBlock(this);
        if (needShow)
        ShowEffect();
    }
    /// <summary>
    /// The white mask tint is what OnNearEnemyDead later reads to restore CanClick.
    /// </summary>
    public void SetCanClick()
    {
        State = GroundState.CanClick;
        maskImage.color = Color.white;
    }

    public void SetWhite()
    {
        maskImage.color = Color.white;
    }

    public void OnNearEnemyDead()
    {
        // Ignored unless the tile is actually locked.
        if (State != GroundState.EnemyNear) return;

        nearEnemyCount--;
        // The count is clamped at zero so that extra calls can't push it negative. Example: two
        // adjacent enemies give a count of 2. The first death keeps the lock, and the second frees
        // the tile, which returns to CanClick if its mask was whitened, or to Black if it still
        // has the 0.3 tint.
        if (nearEnemyCount <= 0)
        {
            nearEnemyCount = 0;
            HideOverMask();
            if (maskImage.color.r > 0.8f)
            {
                SetCanClick();
            }
            else
            {
                SetBlack();
            }
        }
    }
    public void SetBlack()
    {
        State = GroundState.Black;
    }
    public void SetNearEnemy()
    {
        // Covered tiles are not locked and keep a count of zero.
        if (State == GroundState.Black)
        {
            return;
        }
        nearEnemyCount++;
        State = GroundState.EnemyNear;
        ShowOverMask();
    }

    public void CreateEnemy(int ID)
    {
        // The tile is marked occupied before the stage manager spawns the enemy.
        Emtpy = false;
        stageManager.CreateEnemy(this, ID);
    }

    public GroundItem GetNearGroundItem()
    {

        return stageManager.GetNearEmptyGrid(this);
    }

    public bool HasRoad()
    {
        return stageManager.HasRoad(this);
    }

    public void LockNearBlock()
    {
        stageManager.SetEnemyNearGrid(this);
    }

    public void UnlockNearBlock()
    {
        stageManager.UnlockGridByEnemyDead(this);
    }

    public List<GroundItem> GetNear()
    {
        return stageManager.GetNearGrid(this);
    }

    void ShowEffect()
    {
        // i runs from 0 to 10, so 11 particles burst outward from 0.2 to 0.5 units along random
        // directions in the tile's plane.
        for (int i = 0; i <= 10; i++)
        {
            Vector3 dir = UnityEngine.Random.insideUnitCircle;
            dir = dir.normalized;
            GameObject go = GameFacade.Instance.GetAnim(AnimType.OpenGrid, transform.position + dir * 0.2f);
            go.transform.DOMove(transform.position + dir.normalized * 0.5f, 0.3f);
        }
    }
}
