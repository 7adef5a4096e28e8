/*
 * Builds each floor of a grid dungeon and answers neighbour questions about its tiles. Start must
 * run first: it gives every GroundItem a coordinate from its child order, gathers the regular
 * enemy grids and creates the EnemyController that LayOut and the action methods rely on.
 * EnterStage, LoadStage and GoNextFloor only set the stage name and floor, then call LayOut.
 * LayOut clears the previous floor and deals out its contents by drawing tiles without replacement
 * from one free list. The action methods place enemies, rewards and opened lines on tiles at run
 * time, mostly forwarding to the EnemyController and env.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the floors and keeps the board's rules. The board is 5 columns by 6 rows; tile i sits
/// at column i % 5 and row i / 5, and Up means a larger row.
/// </summary>
public class StageManager : IBaseManager
{
    const int Width = 5;
    const int Height = 6;
    const int EnemyNum = 5;
    const int ArcherNum = 1;
    /// <summary>
    /// Names handed to ReflectionHelper.GetInstance and cast to IBaseTrap; LayOut draws one
    /// uniformly for each of the two trap slots.
    /// </summary>
    static readonly string[] trapNames = { "Spikeweed", "AcidLiquid", "Guillotine", "Miasma", "Hole", "SkyHole",
        "AlarmBell", "Ballista", "DetectGlass", "GunCar", "MoneyJustice", "WishingWell" };

    EnvironmentController env;
    EnemyController enemyController;
    ItemGrid itemGrid;
    /// <summary>
    /// Tile holding env.trigger on the current floor, set by LayOut and handed out by
    /// GetTriggerGround.
    /// </summary>
    GroundItem triggerGround;
    int floor;
    /// <summary>
    /// Counts PlusOpenBlock calls since the last LayOut, which sets it back to 0.
    /// </summary>
    int openBlockNum;

    public StageName stageName;
    public int Floor
    {
        get { return floor; }
    }
    public EnemyController EnemyController
    {
        get { return enemyController; }
    }
    public int OpenBlockNum
    {
        get { return openBlockNum; }
    }
    /// <summary>
    /// Every EnemyGrid found in Start except the boss grid, which LayOut handles on its own.
    /// </summary>
    public EnemyGrid[] Enemys
    {
        get { return env.enemys; }
    }

    /// <summary>
    /// Raised at the end of LayOut with the floor just laid out.
    /// </summary>
    public event Action<int> OnFloorChange;

    public StageManager(GameFacade facade) : base(facade)
    {
    }

    public override void Start()
    {
        // Passing true also finds inactive tiles and enemy grids. Each coordinate set below is the
        // inverse of GetGround's index: child 12 becomes (2, 2), and GetGround(2, 2) returns index
        // 12. The children's order is therefore the board layout.
        env = facade.GetComponentInChildren<EnvironmentController>();
        env.groundList = env.GetComponentsInChildren<GroundItem>(true);
        for (int i = 0; i < env.groundList.Length; i++)
        {
            env.groundList[i].StageManager = this;
            env.groundList[i].coo = new Coordinate(i % Width, i / Width);
        }
        List<EnemyGrid> pool = new List<EnemyGrid>(env.GetComponentsInChildren<EnemyGrid>(true));
        // The boss grid is removed here so regular enemy placement can never use it.
        pool.Remove(env.boss);
        env.enemys = pool.ToArray();
        itemGrid = env.GetComponentInChildren<ItemGrid>(true);
        enemyController = new EnemyController(this);
    }

    #region 关卡

    public void EnterStage(StageName stageName)
    {
        LoadStage(stageName, 1);
    }

    public void LoadStage(StageName stageName, int floor)
    {
        this.stageName = stageName;
        this.floor = floor;
        LayOut();
    }

    /// <summary>
    /// The player and skill hooks run before the end check, so they fire even when the last floor
    /// is left. EnterStage starts at 1 and the last floor equals StageDict.Count. With 9 entries,
    /// leaving floor 9 ends the game with false and floor stays 9. The unlock runs after LayOut,
    /// each time floor 5 is reached.
    /// </summary>
    public void GoNextFloor()
    {
        facade.player.OnEnterNextStage();
        facade.CDSkill2();
        if (floor >= DataController.StageDict.Count)
        {
            facade.GameEnd(false);
            return;
        }
        floor++;
        LayOut();
        if (floor == 5)
        {
            facade.UnlockPlayer(1);
        }
    }

    /// <summary>
    /// Resets everything first, then places. Each TakeRandom removes its tile from free, so no two
    /// contents share a tile. A normal floor uses at most 17 of the 30 tiles: start 1, enemies 6,
    /// ground key 1, vessels 4, traps 2, trigger 1, rescue 1, shop 1. A boss floor uses at most 13.
    /// </summary>
    void LayOut()
    {
        StageData data = DataController.StageDict[floor];
        env.Reset();
        foreach (var grid in env.enemys)
        {
            grid.gameObject.SetActive(false);
        }
        env.boss.gameObject.SetActive(false);
        itemGrid.gameObject.SetActive(false);
        enemyController.ClearEnemy();
        foreach (var item in env.groundList)
        {
            item.Reset();
        }
        openBlockNum = 0;

        List<GroundItem> free = new List<GroundItem>(env.groundList);
        // The start tile is the first clickable one and also carries the door.
        GroundItem start = TakeRandom(free);
        start.SetCanClick();
        env.SetDoor(start);

        // An archer is added only when archerList is non-empty. A normal floor then draws 5 + 1 =
        // 6 enemy tiles; a boss floor draws only the archer's one, or none.
        int archerNum = string.IsNullOrEmpty(data.archerList) ? 0 : ArcherNum;
        int enemyNum = data.bossStage ? archerNum : EnemyNum + archerNum;
        List<GroundItem> enemyGrounds = new List<GroundItem>();
        for (int i = 0; i < enemyNum; i++)
        {
            enemyGrounds.Add(TakeRandom(free));
        }
        enemyController.SetEnemys(floor, enemyGrounds, archerNum);
        IEnemy boss = null;
        if (data.bossStage)
        {
            // Takes the first of one random attribute set and builds an instance of the class
            // named by attr.Name through reflection. It binds that instance to env.boss before the
            // boss grid is put on a free tile and shown.
            EnemyAttr attr = DataController.GetEnemyAttrByRandom(stageName, floor, 1)[0];
            boss = ReflectionHelper.GetInstance(attr.Name) as IEnemy;
            boss.Init(enemyController, env.boss, attr);
            TakeRandom(free).SetContext(env.boss);
            env.boss.gameObject.SetActive(true);
        }

        // The key goes either onto its own free tile or to an enemy: the boss on boss floors,
        // otherwise a random regular enemy chosen after SetEnemys has run.
        if (data.keyMode == KeyMode.Ground)
        {
            env.SetKey(TakeRandom(free), true);
        }
        else
        {
            env.BindkeyToEnemy(data.bossStage ? boss : enemyController.GetRandomEnemy());
        }

        // Only these four entries are dealt each floor; GetSimpleReward later picks any entry of
        // the same arrays whose GameObject is inactive.
        PutVessel(free, env.hearts[0]);
        PutVessel(free, env.meats[0]);
        PutVessel(free, env.golds[0]);
        PutVessel(free, env.golds[1]);
        for (int i = 0; i < 2; i++)
        {
            // Each slot gets a new instance of a uniformly drawn trap class, so both slots may
            // hold the same kind.
            IBaseTrap trap = ReflectionHelper.GetInstance(trapNames[UnityEngine.Random.Range(0, trapNames.Length)]) as IBaseTrap;
            env.traps[i].SetTrap(trap);
            TakeRandom(free).SetContext(env.traps[i]);
        }
        // Kept so GetTriggerGround can return this tile until the next LayOut.
        triggerGround = PutVessel(free, env.trigger);
        if (!string.IsNullOrEmpty(data.rescue))
        {
            PutVessel(free, env.NPCs[0]);
        }
        // Shops follow the floor number mod 3: floors 2, 5 and 8 get the equipment shop, 3, 6 and
        // 9 the skill shop, and 1, 4 and 7 none.
        if (floor % 3 == 2)
        {
            PutVessel(free, env.equipShop);
        }
        else if (floor % 3 == 0)
        {
            PutVessel(free, env.skillShop);
        }

        // Raised last so handlers see the finished floor.
        if (OnFloorChange != null)
        {
            OnFloorChange(floor);
        }
    }

    /// <summary>
    /// Draws a free tile, resets the vessel, then sets it as that tile's content; the tile is
    /// returned so callers can keep it.
    /// </summary>
    GroundItem PutVessel(List<GroundItem> free, IVessel vessel)
    {
        GroundItem item = TakeRandom(free);
        vessel.Reset();
        item.SetContext(vessel);
        return item;
    }

    /// <summary>
    /// Uniform pick: the int overload of Random.Range excludes its upper bound, so every index
    /// 0..Count-1 can come up. The tile is removed so it can't be drawn again. On an empty list,
    /// index 0 is out of range and the indexer throws.
    /// </summary>
    GroundItem TakeRandom(List<GroundItem> list)
    {
        GroundItem item = list[UnityEngine.Random.Range(0, list.Count)];
        list.Remove(item);
        return item;
    }
    #endregion

    #region 格子规则

    /// <summary>
    /// Returns orthogonal neighbours in the order left, right, down, up, skipping any off the
    /// board. Corner (0, 0) gives (1, 0) and (0, 1); a middle tile gives four. GetNearEmptyGrid's
    /// result depends on this order.
    /// </summary>
    public List<GroundItem> GetNearGrid(GroundItem item)
    {
        List<GroundItem> list = new List<GroundItem>();
        int x = item.coo.X, y = item.coo.Y;
        if (x > 0) list.Add(GetGround(x - 1, y));
        if (x < Width - 1) list.Add(GetGround(x + 1, y));
        if (y > 0) list.Add(GetGround(x, y - 1));
        if (y < Height - 1) list.Add(GetGround(x, y + 1));
        return list;
    }

    /// <summary>
    /// There is no bounds check here; every caller first tests x and y against Width and Height.
    /// Example: (4, 5) gives index 5 * 5 + 4 = 29, the last tile.
    /// </summary>
    GroundItem GetGround(int x, int y)
    {
        return env.groundList[y * Width + x];
    }

    /// <summary>
    /// Hidden neighbours become clickable; a neighbour locked by an enemy is only whitened, so it
    /// turns clickable once the enemy dies.
    /// </summary>
    public void SetNearGridCanClick(GroundItem item)
    {
        foreach (var near in GetNearGrid(item))
        {
            if (near.State == GroundState.Black)
            {
                near.SetCanClick();
            }
            else if (near.State == GroundState.EnemyNear)
            {
                near.SetWhite();
            }
        }
    }

    /// <summary>
    /// Every neighbour not yet open is marked, whatever its current state.
    /// </summary>
    public void SetEnemyNearGrid(GroundItem item)
    {
        foreach (var near in GetNearGrid(item))
        {
            if (near.State != GroundState.Open)
            {
                near.SetNearEnemy();
            }
        }
    }

    /// <summary>
    /// Every neighbour is told, open or not; each GroundItem decides what the death means for it.
    /// </summary>
    public void UnlockGridByEnemyDead(GroundItem item)
    {
        foreach (var near in GetNearGrid(item))
        {
            near.OnNearEnemyDead();
        }
    }

    /// <summary>
    /// True when at least one orthogonal neighbour is already open.
    /// </summary>
    public bool HasRoad(GroundItem item)
    {
        foreach (var near in GetNearGrid(item))
        {
            if (near.State == GroundState.Open)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first open, empty neighbour in left, right, down, up order, or null when there
    /// is none.
    /// </summary>
    public GroundItem GetNearEmptyGrid(GroundItem item)
    {
        foreach (var near in GetNearGrid(item))
        {
            if (near.State == GroundState.Open && near.Emtpy)
            {
                return near;
            }
        }
        return null;
    }

    /// <summary>
    /// The tile argument is not used; only the count goes up.
    /// </summary>
    public void PlusOpenBlock(GroundItem item)
    {
        openBlockNum++;
    }
    #endregion

    #region 行动

    /// <summary>
    /// Enemies act first, then the player's per-action update runs.
    /// </summary>
    public void OnPlayerAction()
    {
        enemyController.OnPlayerAction();
        facade.player.OnPlayerAction();
    }

    public void CreateEnemy(GroundItem item, int ID)
    {
        PutEnemy(item, enemyController.CreateEnemy(ID));
    }

    public void CreatRandomEnemy(GroundItem item)
    {
        PutEnemy(item, enemyController.CreateRandomEnemy(stageName, floor));
    }

    /// <summary>
    /// A null grid from the controller places nothing and notifies no one. Only non-Remote enemies
    /// lock their neighbours; remote ones leave them as they are.
    /// </summary>
    void PutEnemy(GroundItem item, EnemyGrid grid)
    {
        if (grid == null)
        {
            return;
        }
        item.SetContext(grid);
        if (!grid.enemy.attr.Remote)
        {
            item.LockNearBlock();
        }
        enemyController.OnEnemyEnter(grid.enemy);
    }

    public GroundItem GetTriggerGround()
    {
        return triggerGround;
    }

    public void Fire(GroundItem item, Direction dir)
    {
        enemyController.Fire(item, dir);
    }

    /// <summary>
    /// Opens every tile beyond the given one in that direction.
    /// </summary>
    public void OpenLineGround(GroundItem item, Direction dir)
    {
        // Turns the direction into a unit step, e.g. Left is (-1, 0) and Up is (0, 1). Any other
        // value gives (0, 0), which the loop's first test stops at once.
        int dx = dir == Direction.Left ? -1 : dir == Direction.Right ? 1 : 0;
        int dy = dir == Direction.Down ? -1 : dir == Direction.Up ? 1 : 0;
        // Starts one tile past the given one, so that tile itself is left alone. From (1, 2) going
        // Up, it opens (1, 3), (1, 4) and (1, 5).
        int x = item.coo.X + dx, y = item.coo.Y + dy;
        while ((dx != 0 || dy != 0) && x >= 0 && x < Width && y >= 0 && y < Height)
        {
            GroundItem ground = GetGround(x, y);
            // Open tiles are skipped; the others are made clickable before StrongOpen(true) is
            // called.
            if (ground.State != GroundState.Open)
            {
                ground.SetCanClick();
                ground.StrongOpen(true);
            }
            x += dx;
            y += dy;
        }
    }

    /// <summary>
    /// An elite's reward: a spare gold, heart or meat, or the item grid with a usable item.
    /// </summary>
    public void GetSimpleReward(GroundItem item)
    {
        IVessel vessel = null;
        // Range(0, 4) gives 0 to 3, and 3 has no case, so one draw in four goes straight to the
        // item grid. So does any case whose array has no inactive entry.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                vessel = GetFree(env.golds);
                break;
            case 1:
                vessel = GetFree(env.hearts);
                break;
            case 2:
                vessel = GetFree(env.meats);
                break;
        }
        if (vessel == null)
        {
            // The item ID is drawn from 3044 to 3053, since the upper bound is exclusive.
            itemGrid.SetItem(DataController.GetItemByID(UnityEngine.Random.Range(3044, 3054)));
            itemGrid.gameObject.SetActive(true);
            vessel = itemGrid;
        }
        // Whichever vessel was chosen is reset before it becomes the tile's content.
        vessel.Reset();
        item.SetContext(vessel);
    }

    /// <summary>
    /// Returns the first entry whose GameObject is inactive, or null when all are active.
    /// </summary>
    IVessel GetFree(IVessel[] vessels)
    {
        foreach (var vessel in vessels)
        {
            if (!vessel.gameObject.activeSelf)
            {
                return vessel;
            }
        }
        return null;
    }

    public void ShowKeyPlace()
    {
        env.ShowKeySign();
    }

    public void ShakeGame()
    {
        env.ShakeGame();
    }

    /// <summary>
    /// The index follows the child order fixed in Start, so index = y * 5 + x.
    /// </summary>
    public GroundItem GetGroundByOrder(int index)
    {
        return env.groundList[index];
    }
    #endregion
}
