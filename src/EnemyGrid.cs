/*
 * View of one pooled enemy slot: it shows the enemy's icon, attack and HP, forwards per-frame
 * updates and clicks to the enemy, and plays the hit and death effects. Start hides the grid, so
 * every slot begins free for EnemyController, which reactivates it once an enemy is bound. On
 * entry, a non-remote enemy locks the neighbouring tiles and unlocks them on death; a remote one
 * instead reopens its neighbours on death, but only when its tile has a road.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
public class EnemyGrid : IVesselLong
{
    public IEnemy enemy;
    private Image Icon;
    private Text attackText;
    private Text HPText;

    public Material whiteMat;
    public Transform buffGrid;
    public EnemyAnim anim;
    public GameObject Crown;

    private void Start()
    {
        Icon = transform.Find("Main").GetComponent<Image>();
        attackText = transform.Find("attack/Text").GetComponent<Text>();
        HPText = transform.Find("HP/Text").GetComponent<Text>();
        gameObject.SetActive(false);
    }

    protected override void Update()
    {
        base.Update();
        if (enemy != null)
        {
            enemy.Update();
        }
    }

    public void SetEnemy(IEnemy enemy)
    {
        // Destroy only takes effect at the end of the frame, so each buff icon is first moved out
        // of buffGrid. Without that, childCount would never drop and the loop would not end.
        while (buffGrid.childCount > 0)
        {
            Transform tr = buffGrid.GetChild(0);
            tr.SetParent(transform.root);
            Destroy(tr.gameObject);
        }
        this.enemy = enemy;
        Icon.sprite = enemy.attr.Icon;
        attackText.text = enemy.attr.Attack.ToString();
        HPText.text = enemy.HP.ToString();
        
        // Enemies without idle sprite names get an empty set, which the anim refuses to play.
        Sprite[] sprites = new Sprite[enemy.idleStringName == null ? 0 : enemy.idleStringName.Length];
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i] = DataController.GetSprite(enemy.idleStringName[i]);
        }
        anim.InitIdleSprite(sprites);
        if(enemy.type == EnemyType.Elite)
        {
            Crown.gameObject.SetActive(true);
        }
        else
        {
            Crown.gameObject.SetActive(false);
        }
    }

    public void UpdateShow()
    {
        attackText.text = enemy.attr.Attack.ToString();
        HPText.text = enemy.HP.ToString();
    }

    protected override void OnShortClick()
    {
        enemy.Fight();
    }

    public void TakeDamageEffect()
    {
        // StartCoroutine fails on an inactive object, which is the case once the enemy has died.
        if (!gameObject.activeSelf) return;
        transform.DOShakePosition(0.2f, 10, 5, 90, false, true);
        StartCoroutine(WhiteEffect());
    }
    /// <summary>
    /// Swaps in the white material for three frame ends to make a hit flash.
    /// </summary>
    IEnumerator WhiteEffect()
    {
        Icon.material = whiteMat;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Icon.material = null;
    }
    public void ShowAnim()
    {
        // Plays only while the tile is still covered.
        if (groundItem.State != GroundState.Black) return;
        anim.Show();
    }

    protected override void OnLongClick()
    {
        GameFacade.Instance.ShowDesPanel(enemy.attr.Des);
    }

    public override void OnEnterStage()
    {
        if (enemy == null) return;
        if (!enemy.attr.Remote)
        {
            this.groundItem.SetNearCanClick();
            this.groundItem.LockNearBlock();
        }
        enemy.OnEnterStage();
    }

    public void Dead()
    {
        gameObject.SetActive(false);
        groundItem.Emtpy = true;
        GameFacade.Instance.GetAnim(AnimType.DeadParticle, transform.position - Vector3.forward);
        // Range with ints excludes the upper bound, so the sound suffix is 1 or 2.
        GameFacade.Instance.PlaySound("怪物死亡" + UnityEngine.Random.Range(1, 3));
        // Stopping the coroutines and clearing the material ends any hit flash that is still
        // running.
        StopAllCoroutines();
        Icon.material = null;
        if (enemy.attr.Remote)
        {
            if (groundItem.HasRoad())
            {
                groundItem.SetNearCanClick();
            }
        }
        else
        {
            groundItem.UnlockNearBlock();
        }
        if(enemy.type == EnemyType.Elite)
        {
            GameFacade.Instance.GetSimpleReward(groundItem);
        }
    }
}
