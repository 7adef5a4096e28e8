using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameScene>
{
}

/// <summary>
/// The scene as Play builds it, once per test run, with PlayerPrefs in a folder of the tests' own
/// and a seeded Random. The profile has met every enemy and trap but the StrongerGhost, so no
/// description covers the board unasked.
/// </summary>
public class GameScene
{
    public GameScene()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        PlayerPrefs.FilePath = Path.Combine(dir, "PlayerPrefs.json");
        UnityEngine.Random.InitState(1);
        Scene.Build();
        SaveController.Instance.SetNotFirstGame();
        foreach (string name in ReadMessage.ReadJson<EnemyAttr>("Data/EnemyDataInfo").Select(e => e.Name)
            .Concat(typeof(IBaseTrap).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(IBaseTrap))).Select(t => t.Name)))
        {
            SaveHalper.Save(name, name != "StrongerGhost");
        }
    }
}

/// <summary>
/// A player's hands and eyes on the scene, plus the few set-up steps that put the board in a known
/// state.
/// </summary>
public static class TestGame
{
    public static GameFacade Facade { get { return GameFacade.Instance; } }
    public static Player Hero { get { return GameFacade.Instance.player; } }
    public static StageManager Stage { get { return GameFacade.Instance.StageManager; } }

    public static void Click(string name, float seconds = 0.5f)
    {
        Engine.Click(name);
        Engine.Wait(seconds);
        Assert.Empty(Engine.Errors);
    }

    public static void Click(GroundItem tile, float seconds = 0.5f)
    {
        Click(PathOf(tile), seconds);
    }

    public static string PathOf(GroundItem tile)
    {
        return "Board/" + tile.name;
    }

    public static string Text(string name)
    {
        return Engine.Find(name).GetComponent<Text>().text;
    }

    public static string Loc(string key)
    {
        return LocalizationManager.Instance.GetValue(key);
    }

    public static bool Shown(string name)
    {
        return Engine.Find(name) != null;
    }

    public static T Panel<T>() where T : Component
    {
        return Engine.Roots.First(root => root.name == "Canvas").GetComponentInChildren<T>(true);
    }

    public static GroundItem[] Tiles
    {
        get { return Enumerable.Range(0, 30).Select(Stage.GetGroundByOrder).ToArray(); }
    }

    public static GroundItem Tile(int x, int y)
    {
        return Stage.GetGroundByOrder(y * 5 + x);
    }

    public static GroundItem TileWith<T>() where T : IVessel
    {
        return Tiles.First(tile => !tile.Emtpy && tile.Vessel.GetComponent<T>() != null && tile.Vessel.gameObject.activeSelf);
    }

    public static GroundItem EmptyTile(GroundState state)
    {
        return Tiles.First(tile => tile.Emtpy && tile.State == state);
    }

    /// <summary>
    /// Makes a tile clickable, as revealing a neighbour would, then flips it.
    /// </summary>
    public static void Flip(GroundItem tile, float seconds = 0.5f)
    {
        tile.SetCanClick();
        Click(tile, seconds);
    }

    /// <summary>
    /// Puts a new enemy of that ID on an open, empty tile, as a breeding slime or a fight event does.
    /// </summary>
    public static IEnemy PutEnemy(int id, GroundItem tile = null)
    {
        if (tile == null)
        {
            tile = Tiles.First(t => t.Emtpy && t.State != GroundState.Open);
        }
        Flip(tile);
        tile.CreateEnemy(id);
        return tile.Vessel.GetComponent<EnemyGrid>().enemy;
    }

    /// <summary>
    /// A plain enemy with no dodge, standing open on the board.
    /// </summary>
    public static IEnemy Target(int hp = 50)
    {
        IEnemy enemy = PutEnemy(2001);
        enemy.attr.Dodge = 0;
        enemy.attr.HPMax = enemy.attr.HP = hp;
        return enemy;
    }

    /// <summary>
    /// Hides a new enemy of that ID under a hidden, empty tile, as a floor's layout does.
    /// </summary>
    public static IEnemy HideEnemy(int id, GroundItem tile = null)
    {
        if (tile == null)
        {
            tile = EmptyTile(GroundState.Black);
        }
        EnemyGrid grid = Stage.EnemyController.enemyPool.First(g => !g.gameObject.activeSelf);
        EnemyAttr attr = DataController.GetEnemyAttrByID(id);
        IEnemy enemy = ReflectionHelper.GetInstance(attr.Name) as IEnemy;
        enemy.Init(Stage.EnemyController, grid, attr);
        tile.SetContext(grid);
        grid.gameObject.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// Puts a trap on a hidden tile, as a floor's layout does, and flips the tile.
    /// </summary>
    public static TrapGrid PutTrap(IBaseTrap trap, GroundItem tile)
    {
        TrapGrid grid = Panel<EnvironmentController>().traps[2];
        grid.SetTrap(trap);
        tile.SetContext(grid);
        Flip(tile);
        return grid;
    }

    /// <summary>
    /// Uses a usable item with the knapsack's Use button, putting it in the knapsack first unless
    /// it is there already.
    /// </summary>
    public static void UseItem(int id, bool give = true)
    {
        if (give)
        {
            Facade.GetItem(DataController.GetItemByID(id));
        }
        Click("OnClickKnapsackButton");
        KnapsackGridItem grid = Panel<KnapsackPanel>().itemArray.First(g => !g.Empty && g.item.ID == id);
        Click("Items/" + grid.name);
        Click("OnClickUseButton");
    }

    /// <summary>
    /// Leaves any run through the system panel, then starts a new one with that hero on the Normal
    /// difficulty from the hero select screen.
    /// </summary>
    public static void NewRun(int heroIndex = 0, int seed = 1)
    {
        if (Hero != null)
        {
            Panel<SystemPanel>().OnClickQuit();
        }
        SaveController.Instance.Clear();
        Panel<StartPanel>().OnClickOK();
        GoldController.Instance.Gold = 0;
        GoldController.Instance.Save();
        Panel<SelectPanel>().UnlockPlayer(heroIndex);
        Click("ShowSelectPlayerPanel");
        while (Panel<SelectPanel>().playerPanel.SelectPlayerID > 1001)
        {
            Click("OnClickLeftButton", 0);
        }
        for (int i = 0; i < heroIndex; i++)
        {
            Click("OnClickRightButton", 0);
        }
        Click("OnClickDecideButton");
        UnityEngine.Random.InitState(seed);
        Click("ShowSelectDifficulty");
        Click("OnClickLeft");
        Click("OnClickDecide", 1.5f);
    }
}
