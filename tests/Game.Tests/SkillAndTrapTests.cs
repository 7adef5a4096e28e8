/*
 * Drives the dog and rabbit skills and four traps through clicks and checks what they do to the
 * hero, enemies, tiles, gold and gear. Each test starts its own run with NewRun, then puts enemies
 * and traps on chosen tiles before acting.
 */
using System.Linq;
using UnityHost;
using Xunit;
using static TestGame;

/// <summary>
/// The other heroes' skills, and the traps that act on the board, the enemies and the gear.
/// </summary>
[Collection("Game")]
public class SkillAndTrapTests
{
    [Fact]
    public void DogEnduresAHitBackOntoTheAttacker_AndSmellsOutAnEnemy()
    {
        NewRun(1, 51);
        // With Dodge at zero the hit always lands, so the HP checks are exact.
        Hero.MinusDodge(Hero.Dodge);
        IEnemy enemy = Target(30);
        int hp = Hero.HP, armor = Hero.Armor;
        Click("GamePanel/OnClickSkill1");
        // A second press right after the first must fail with InvalidOperationException.
        Assert.Throws<System.InvalidOperationException>(() => Engine.Click("GamePanel/OnClickSkill1"));
        enemy.Attack(Hero);
        Assert.Equal(hp, Hero.HP);
        Assert.Equal(armor, Hero.Armor);
        // The enemy started at 30 HP and takes its own attack back, while the hero's HP and armor
        // stay the same.
        Assert.Equal(30 - enemy.ATK, enemy.HP);
        Click("GamePanel/OnClickSkill1", 0);

        // Makes one hidden enemy tile clickable so the second skill has an enemy to find; exactly
        // one tile must then show the fade mask.
        Tiles.First(t => !t.Emtpy && t.Vessel.GetComponent<EnemyGrid>() != null && t.State == GroundState.Black).SetCanClick();
        Click("GamePanel/OnClickSkill2");
        GroundItem marked = Assert.Single(Tiles, t => t.transform.Find("Mask/Fade").gameObject.activeSelf);
        Assert.NotNull(marked.Vessel.GetComponent<EnemyGrid>());
        Assert.NotEqual(GroundState.Black, marked.State);
    }

    [Fact]
    public void RabbitShootsAPickedTile_AndOpensAShop()
    {
        NewRun(2, 52);
        IEnemy enemy = PutEnemy(2001);
        GroundItem enemyTile = enemy.grid.groundItem;
        int meat = Hero.MeatCount;
        Click("GamePanel/OnClickSkill1");
        // The target button's name is built from the tile's X and Y.
        Click("Target_" + enemyTile.coo.X + "_" + enemyTile.coo.Y);
        Assert.True(enemy.HP <= 0);
        // Once the enemy dies, none of its neighbours may still be marked EnemyNear.
        Assert.DoesNotContain(Stage.GetNearGrid(enemyTile), t => t.State == GroundState.EnemyNear);
        Assert.Equal(meat - 1, Hero.MeatCount);

        GroundItem empty = EmptyTile(GroundState.Black);
        empty.SetCanClick();
        Click("GamePanel/OnClickSkill1");
        Click("Target_" + empty.coo.X + "_" + empty.coo.Y);
        // A shot at an empty hidden tile opens it, and gold must then be exactly 1.
        Assert.Equal(GroundState.Open, empty.State);
        Assert.Equal(1, GoldController.Instance.Gold);

        Click("GamePanel/OnClickSkill2");
        Assert.True(Shown("KnapsackPanel/ShopBg"));
        Assert.All(Panel<KnapsackPanel>().shopGirds, grid => Assert.False(grid.Empty));
    }

    [Fact]
    public void TrapsKillInALineOrEverywhere_BreakGear_AndPoison()
    {
        NewRun(0, 53);
        // Picks the first row whose first three tiles are empty and unopened; First throws if this
        // run has no such row.
        int y = Enumerable.Range(0, 6).First(r => Enumerable.Range(0, 3).All(x => Tile(x, r).Emtpy && Tile(x, r).State != GroundState.Open));
        IEnemy inLine = PutEnemy(2001, Tile(2, y));
        // The second enemy sits on another row, so it must survive the shot fired right along row
        // y.
        IEnemy other = PutEnemy(2028, Tiles.First(t => t.coo.Y != y && t.Emtpy && t.State != GroundState.Open));
        PutTrap(new Ballista(), Tile(0, y));
        Click(Tile(0, y));
        Click("ArrowPanel/Right");
        Assert.True(inLine.HP <= 0);
        Assert.True(other.HP > 0);

        // With gold set to 50, MoneyJustice must spend all of it and remove the enemy on the other
        // row.
        GoldController.Instance.Gold = 50;
        GroundItem justice = Tiles.First(t => t.Emtpy && t.State != GroundState.Open);
        PutTrap(new MoneyJustice(), justice);
        Click(justice);
        Click("TrapSecletPanel/Use");
        Assert.False(other.grid.gameObject.activeSelf);
        Assert.Equal(0, GoldController.Instance.Gold);

        KnapsackItem helmet = DataController.GetItemByID(3024);
        Facade.GetItem(helmet);
        Click("OnClickKnapsackButton");
        Click("Items/Item0");
        Click("OnClickDressButton");
        Click("KnapsackPanel/OnClickExit");
        // Only placing AcidLiquid, without a click, must empty the helmet slot and equipList.
        PutTrap(new AcidLiquid(), Tiles.First(t => t.Emtpy && t.State != GroundState.Open));
        Assert.True(Panel<KnapsackPanel>().Helmet.Empty);
        Assert.Empty(Hero.equipList);

        PutTrap(new Miasma(), Tiles.First(t => t.Emtpy && t.State != GroundState.Open));
        int hp = Hero.HP;
        // Each player action under Miasma costs the hero 2 HP.
        Stage.OnPlayerAction();
        Assert.Equal(hp - 2, Hero.HP);
    }
}
