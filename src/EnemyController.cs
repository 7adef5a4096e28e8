/*
 * Tracks the enemies of the current floor and routes game events between them, the player and the
 * stage. Enemies are bound to EnemyGrid views from a fixed pool, where an inactive grid counts as
 * free. Every placed enemy goes into enemyList, but only those passed to OnEnemyEnter join
 * enemyVisibleList, which most effects, targeting and the count use; OnEnemyDead removes the enemy
 * from both lists. Halo actions, tank redirection and same-ID HP stacking are also kept here, and
 * ClearEnemy resets the lists and event subscribers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController
{
    StageManager stage;
    public EnemyGrid[] enemyPool;
    public int CurEnemyCount
    {
        get
        {
            return enemyVisibleList.Count;
        }
    }

    public EnemyController(StageManager stage)
    {
        this.stage = stage;
        enemyPool = stage.Enemys;
    }

    private List<IEnemy> enemyList = new List<IEnemy>();
    private List<IEnemy> enemyVisibleList = new List<IEnemy>();
    /// <summary>
    /// Holds the last visible count seen for each enemy ID, so SameEnterOrDead can tell whether a
    /// group of that ID grew or shrank.
    /// </summary>
    private Dictionary<int, int> sameCountDict = new Dictionary<int, int>();
    /// <summary>
    /// Holds actions that are applied to each enemy as it enters; see AddAction and RemoveAction.
    /// </summary>
    private List<Action<IEnemy>> haloList = new List<Action<IEnemy>>();
    /// <summary>
    /// Holds enemies that take damage in place of others through TankDamage.
    /// </summary>
    private List<IEnemy> TankList = new List<IEnemy>();

    public event Action OnEnemyEnterEvent;
    public event Action OnEnemyDeadEvent;
    private EnemyGrid GetEnemyGrid()
    {
        foreach (var item in enemyPool)
        {
            if (!item.gameObject.activeSelf)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Picks a slot by index rather than by search, so SetEnemys can pair tile i with pool slot i.
    /// Returns null past the pool's end or when that slot is already in use.
    /// </summary>
    private EnemyGrid GetEnemyGrid(int Index)
    {
        if (Index >= enemyPool.Length) return null;
        if (enemyPool[Index].gameObject.activeSelf)
        {
            return null;
        }
        return enemyPool[Index];
    }
    /// <summary>
    /// Fills the given tiles with enemies of random kinds for this stage and floor. With ArcherNum
    /// 0, tile i gets pool slot i. Otherwise ArcherNum enemies are fetched with the extra true
    /// flag; each goes on a random tile, which is made clickable, opened at once and removed from
    /// items, so the caller's list shrinks. The remaining tiles then take slots from ArcherNum
    /// onward. Example: 5 tiles with ArcherNum 2 use slots 0 and 1 for the opened tiles and slots 2
    /// to 4 for the other 3.
    /// </summary>
    public void SetEnemys(int floor, List<GroundItem> items, int ArcherNum = 0)
    {
        if (ArcherNum == 0)
        {
            EnemyAttr[] attrs = DataController.GetEnemyAttrByRandom(stage.stageName, floor, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                EnemyGrid grid = GetEnemyGrid(i);
                // A null slot ends placement, so tiles beyond the pool's size get no enemy.
                if (grid == null) break;
                IEnemy enemy = GetEnemy(attrs[i], grid);
                enemyList.Add(enemy);
                items[i].SetContext(grid);
                grid.gameObject.SetActive(true);
            }
        }
        else
        {
            EnemyAttr[] attrs = DataController.GetEnemyAttrByRandom(stage.stageName, floor, ArcherNum, true);
            for (int i = 0; i < ArcherNum; i++)
            {
                EnemyGrid grid = GetEnemyGrid(i);
                if (grid == null) break;
                IEnemy enemy = GetEnemy(attrs[i], grid);
                enemyList.Add(enemy);
                //获取随机格子
                int R = UnityEngine.Random.Range(0, items.Count);
                // The random index is taken into the shrinking list, so no tile is picked twice.
                items[R].SetContext(grid);
                grid.gameObject.SetActive(true);
                items[R].SetCanClick();
                items[R].StrongOpen(false);
                items.Remove(items[R]);
            }

            // Fetched after the removals, so the count matches the tiles that are left.
            attrs = DataController.GetEnemyAttrByRandom(stage.stageName, floor, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                EnemyGrid grid = GetEnemyGrid(i + ArcherNum);
                if (grid == null) break;
                IEnemy enemy = GetEnemy(attrs[i], grid);
                enemyList.Add(enemy);
                items[i].SetContext(grid);
                grid.gameObject.SetActive(true);
            }
        }
    }
    public void ClearEnemy()
    {
        enemyList.Clear();
        enemyVisibleList.Clear();
        haloList.Clear();
        TankList.Clear();
        OnEnemyDeadEvent = null;
        OnEnemyEnterEvent = null;
    }

    /// <summary>
    /// Builds the enemy from the class name in attr.Name and binds it to the grid through Init.
    /// Because of the as cast, a type that isn't an IEnemy gives null here.
    /// </summary>
    private IEnemy GetEnemy(EnemyAttr attr, EnemyGrid grid)
    {
        IEnemy enemy = ReflectionHelper.GetInstance(attr.Name) as IEnemy;
        enemy.Init(this, grid, attr);
        return enemy;
    }

    /// <summary>
    /// Picks from enemyList, so an enemy whose tile is still covered can be chosen.
    /// </summary>
    public IEnemy GetRandomEnemy()
    {
        int index = UnityEngine.Random.Range(0, enemyList.Count);
        return enemyList[index];
    }

    /// <summary>
    /// The enemy is removed before the notifications, so the survivors told of the death no longer
    /// include it.
    /// </summary>
    public void OnEnemyDead(IEnemy enemy)
    {
        enemyList.Remove(enemy);
        enemyVisibleList.Remove(enemy);
        foreach (var item in enemyVisibleList)
        {
            item.OnEnemyDead(enemy);
        }
        GameFacade.Instance.player.OnEnemyDead(enemy);
        if (OnEnemyDeadEvent != null)
        {
            OnEnemyDeadEvent();
        }
    }
    public void OnPlayerFight()
    {
        stage.OnPlayerAction();
    }
    /// <summary>
    /// Marks the tile of the first listed enemy whose tile is no longer Black. The break at num 1
    /// means at most one tile is marked.
    /// </summary>
    public void ShowTwoEnemySign()
    {
        Sprite sprite = DataController.GetSprite("DogSmell");
        int num = 0;
        foreach (IEnemy item in enemyList)
        {
            if (item.grid.groundItem.State == GroundState.Black) continue;
            item.grid.groundItem.ShowFadeImage(sprite);
            num++;
            if (num == 1) break;
        }
    }

    /// <summary>
    /// Uses the first inactive pool slot. The caller puts the grid on its tile, then the enemy
    /// enters as visible at once; it is not added to enemyList. Logs and returns null when the
    /// pool is full.
    /// </summary>
    public EnemyGrid CreateEnemy(int ID)
    {
        EnemyAttr attr = DataController.GetEnemyAttrByID(ID);
        EnemyGrid grid = GetEnemyGrid();
        if (grid != null)
        {
            GetEnemy(attr, grid);
            grid.gameObject.SetActive(true);
            return grid;
        }
        Debug.LogError("没有空余的EnemyGrid");
        return null;
    }
    /// <summary>
    /// Works on a copy, since each Dead may remove an enemy from enemyVisibleList while the loop
    /// runs.
    /// </summary>
    public void KillAllEnemy()
    {
        IEnemy[] arr = new IEnemy[enemyVisibleList.Count];
        enemyVisibleList.CopyTo(arr);
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].Dead();
        }
    } 
    /// <summary>
    /// Follows the same contract as CreateEnemy, except that the kind is drawn at random for the
    /// stage and floor.
    /// </summary>
    public EnemyGrid CreateRandomEnemy(StageName stageName, int floor)
    {
        EnemyAttr attr = DataController.GetRandomEnemy(stageName, floor);
        EnemyGrid grid = GetEnemyGrid();
        if (grid != null)
        {
            GetEnemy(attr, grid);
            grid.gameObject.SetActive(true);
            return grid;
        }
        Debug.LogError("没有空余的EnemyGrid");
        return null;
    }
    /// <summary>
    /// Hits every visible enemy in a straight line from the tile in the given direction, where Up
    /// means larger Y and Right means larger X; the tile itself and other rows or columns are
    /// skipped. Targets are gathered into a local list first and damaged afterwards, so deaths
    /// during the damage pass can't alter the search.
    /// </summary>
    public void Fire(GroundItem item, Direction dir)
    {
        int x = item.coo.X, y = item.coo.Y;
        List<IEnemy> enemyList = new List<IEnemy>();
        switch (dir)
        {
            case Direction.Up:
                for (int i = 0; i < enemyVisibleList.Count; i++)
                {
                    if (enemyVisibleList[i].grid.groundItem.coo.X == x
                        && enemyVisibleList[i].grid.groundItem.coo.Y > y)
                    {
                        enemyList.Add(enemyVisibleList[i]);
                    }
                }
                break;
            case Direction.Down:
                for (int i = 0; i < enemyVisibleList.Count; i++)
                {
                    if (enemyVisibleList[i].grid.groundItem.coo.X == x
                        && enemyVisibleList[i].grid.groundItem.coo.Y < y)
                    {
                        enemyList.Add(enemyVisibleList[i]);
                    }
                }
                break;
            case Direction.Left:
                for (int i = 0; i < enemyVisibleList.Count; i++)
                {
                    if (enemyVisibleList[i].grid.groundItem.coo.Y == y
                        && enemyVisibleList[i].grid.groundItem.coo.X < x)
                    {
                        enemyList.Add(enemyVisibleList[i]);
                    }
                }
                break;
            case Direction.Right:
                for (int i = 0; i < enemyVisibleList.Count; i++)
                {
                    if (enemyVisibleList[i].grid.groundItem.coo.Y == y
                        && enemyVisibleList[i].grid.groundItem.coo.X > x)
                    {
                        enemyList.Add(enemyVisibleList[i]);
                    }
                }
                break;
            default:
                break;
        }
        foreach (var enemy in enemyList)
        {
            // Each enemy in the line takes 999 magic damage.
            enemy.TakeMagicDamage(999);
        }
    }
    /// <summary>
    /// A copy is taken first, because an enemy's action may add or remove visible enemies.
    /// </summary>
    public void OnPlayerAction()
    {
        IEnemy[] arr = new IEnemy[enemyVisibleList.Count];
        enemyVisibleList.CopyTo(arr);

        foreach (var enemy in arr)
        {
            enemy.OnPlayerAction();
        }
    }

    /// <summary>
    /// The enemy joins the visible list first, then the player reacts, then each registered halo
    /// action runs on it, so auras added earlier also reach enemies that appear later.
    /// </summary>
    public void OnEnemyEnter(IEnemy enemy)
    {
        enemyVisibleList.Add(enemy);
        GameFacade.Instance.player.OnEnemyEnter(enemy);
        foreach (var item in haloList)
        {
            item(enemy);
        }
        if (OnEnemyEnterEvent != null)
        {
            OnEnemyEnterEvent();
        }
    }

    /// <summary>
    /// Range's upper bound is exclusive, so index runs from 0 to Count and the extra value stands
    /// for the player. Example: 3 visible enemies give 0..3, so each enemy and the player has a 1
    /// in 4 chance. With no enemy visible, the player is always chosen.
    /// </summary>
    public ICharacter GetRandomTarget()
    {
        int index = UnityEngine.Random.Range(0, enemyVisibleList.Count + 1);
        if (index == enemyVisibleList.Count)
        {
            return GameFacade.Instance.player;
        }
        return enemyVisibleList[index];
    }

    public void GetAlarmBell()
    {
        foreach (var enemy in enemyVisibleList)
        {
            enemy.PutBuff(new Caution(enemy));
            enemy.grid.UpdateShow();
        }
    }

    /// <summary>
    /// Adds 3 max HP to one random visible enemy, and does nothing when none is visible.
    /// </summary>
    public void WitchDoctor()
    {
        if (enemyVisibleList.Count == 0 ) return;
        int index = UnityEngine.Random.Range(0, enemyVisibleList.Count);
        enemyVisibleList[index].PlusMaxHP(3);
        enemyVisibleList[index].UpdateShow();
        GameFacade.Instance.GetAnim(AnimType.Cure, enemyVisibleList[index].grid.transform.position);
        GameFacade.Instance.PlaySound("升级");
    }

    /// <summary>
    /// Keeps each visible enemy of one ID at a max HP equal to its table base plus 5 for every
    /// other visible enemy of that ID. On the first call for an ID, the bonus (count−1)×5 is added
    /// outright. Later calls compare the stored count with a fresh one and return early when it is
    /// unchanged.
    /// </summary>
    public void SameEnterOrDead(IEnemy enemy)
    {
        int hp = DataController.GetEnemyAttrByID(enemy.attr.ID).HPMax;
        if (sameCountDict.ContainsKey(enemy.attr.ID))
        {
            int oldCount = sameCountDict[enemy.attr.ID];
            int curCount = GetSameCount(enemy.attr.ID);
            if (oldCount == curCount) return;
            else if(curCount <= 0)
            {
                sameCountDict.Remove(enemy.attr.ID);
            }
            if (curCount > oldCount)
            {
                foreach (var item in enemyVisibleList)
                {
                    if(item.attr.ID == enemy.attr.ID)
                    {
                        // The argument is (base + 5×(count−1)) − current HPMAX. Example: base 10,
                        // count 2→3, HPMAX 15 gives 10+15−15−5 = 5, for a target of 20.
                        item.PlusMaxHP(hp + curCount * 5 - item.HPMAX - 5);
                        GameFacade.Instance.GetAnim(AnimType.ArrowUp, item.Pos);
                        item.grid.UpdateShow();
                    }
                }
            }
            else
            {
                foreach (var item in enemyVisibleList)
                {
                    if(item.attr.ID == enemy.attr.ID)
                    {
                        // The argument is current HPMAX − (base + 5×(count−1)). Example: base 10,
                        // count 3→2, HPMAX 20 gives 20−10−5 = 5, for a target of 15.
                        item.MinusMaxHP(item.HPMAX - hp - (curCount - 1) * 5);
                        GameFacade.Instance.GetAnim(AnimType.ArrowDown, item.Pos);
                        item.grid.UpdateShow();
                    }
                }
            }
            sameCountDict[enemy.attr.ID] = curCount;
        }
        else
        {
            int curCount = GetSameCount(enemy.attr.ID);
            if(curCount > 1)
            {
                foreach (var item in enemyVisibleList)
                {
                    if (item.attr.ID == enemy.attr.ID)
                    {
                        item.PlusMaxHP((curCount - 1)*5);
                        item.grid.UpdateShow();
                    }
                }
            }
            sameCountDict.Add(enemy.attr.ID, curCount);
        }
    }

    private int GetSameCount(int id)
    {
        int count = 0;
        foreach (var item in enemyVisibleList)
        {
            if (item.attr.ID == id) count++;
        }
        return count;
    }
    /// <summary>
    /// The action runs on each enemy that enters afterwards, not on those already visible;
    /// DoActionToAllEnemy covers the visible ones.
    /// </summary>
    public void AddAction(Action<IEnemy> action)
    {
        haloList.Add(action);
    }
    public void DoActionToAllEnemy(Action<IEnemy> action)
    {
        foreach (var item in enemyVisibleList)
        {
            action(item);
        }
    }
    /// <summary>
    /// Stops the action for future entrants and runs reAction on every visible enemy to undo its
    /// effect.
    /// </summary>
    public void RemoveAction(Action<IEnemy> action, Action<IEnemy> reAction)
    {
        haloList.Remove(action);
        foreach (var item in enemyVisibleList)
        {
            reAction(item);
        }
    }

    public void AddTank(IEnemy enemy)
    {
        TankList.Add(enemy);
    }
    public void RemoveTank(IEnemy enemy)
    {
        TankList.Remove(enemy);
    }
    /// <summary>
    /// Sends the damage to one random tank and returns true. Returns false, having done nothing,
    /// when no tank is registered.
    /// </summary>
    public bool TankDamage(ICharacter target, int damage)
    {
        if (TankList.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, TankList.Count);
            TankList[index].TakeNormalDamage(target, damage);
            return true;
        }

        return false;
    }
}
