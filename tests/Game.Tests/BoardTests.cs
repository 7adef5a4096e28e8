/*
 * Tests how floors are generated and how tile states change, using the shared TestGame helpers.
 * Each test starts a fresh run with NewRun. It then reads the board through Stage and Tiles and
 * drives it with Flip and Click. With narrows the current floor's tiles to those whose vessel
 * carries a given component, so the layout test can count each kind of content per floor. The
 * "Game" collection makes xUnit run these tests one after another with the other game tests, which
 * all drive the same static TestGame.
 */
using System.Linq;
using UnityHost;
using Xunit;
using static TestGame;

/// <summary>
/// The board's rules: the layout of a floor, revealing, locking and unlocking, and roads.
/// </summary>
[Collection("Game")]
public class BoardTests
{
    /// <summary>
    /// The Emtpy check comes first, so a tile without content is skipped before its vessel's
    /// component is read.
    /// </summary>
    static GroundItem[] With<T>() where T : IVessel
    {
        return Tiles.Where(t => !t.Emtpy && t.Vessel.GetComponent<T>() != null).ToArray();
    }

    [Fact]
    public void AFloorHidesEveryKindOfThing_AndOnlyTheDoorIsOpen()
    {
        NewRun(0, 3);
        // At the start of a floor, exactly one tile is Open and it holds the door. All of its
        // neighbours are CanClick, and OpenBlockNum counts just that one tile.
        GroundItem door = Assert.Single(Tiles, t => t.State == GroundState.Open);
        Assert.NotNull(door.Vessel.GetComponent<Door>());
        Assert.All(Stage.GetNearGrid(door), t => Assert.Equal(GroundState.CanClick, t.State));
        Assert.Equal(1, Stage.OpenBlockNum);
        // Floor one's fixed contents are five enemies, two gold, two traps, and one each of key,
        // heart, meat and trigger. It has no rescue NPC and no shop.
        Assert.Equal(5, With<EnemyGrid>().Length);
        Assert.Single(With<DoorKey>());
        Assert.Single(With<Heart>());
        Assert.Single(With<Meat>());
        Assert.Equal(2, With<Gold>().Length);
        Assert.Equal(2, With<TrapGrid>().Length);
        Assert.Single(With<Trigger>());
        Assert.Empty(With<RescueNPC>());
        Assert.Empty(With<Shop>());

        // Floor two adds the rescue NPC and an Equip shop and has no key. Floor three has a Skill
        // shop and six enemies, and its single remote enemy starts already Open.
        Stage.GoNextFloor();
        Assert.Single(With<RescueNPC>());
        Assert.Equal(ShopType.Equip, Assert.Single(With<Shop>()).Vessel.GetComponent<Shop>().type);
        Assert.Empty(With<DoorKey>());
        Stage.GoNextFloor();
        Assert.Equal(ShopType.Skill, Assert.Single(With<Shop>()).Vessel.GetComponent<Shop>().type);
        Assert.Equal(6, With<EnemyGrid>().Length);
        Assert.Equal(GroundState.Open, Assert.Single(With<EnemyGrid>(), t => t.Vessel.GetComponent<EnemyGrid>().enemy.attr.Remote).State);

        // On floor 5 the EnvironmentController's boss has type Boss, the key is placed under the
        // boss's own tile, and only two enemies are on the board.
        while (Stage.Floor < 5)
        {
            Stage.GoNextFloor();
        }
        EnemyGrid boss = Panel<EnvironmentController>().boss;
        Assert.Equal(EnemyType.Boss, boss.enemy.type);
        Assert.Same(boss.groundItem, Panel<EnvironmentController>().key.groundItem);
        Assert.Equal(2, With<EnemyGrid>().Length);
    }

    [Fact]
    public void RevealingLightsHiddenNeighbours_AndALockedTileOpensAfterItsLastEnemyDies()
    {
        NewRun(0, 4);
        // Picks a tile off the left, right and bottom edges (0 < X < 4, Y > 0) whose own
        // neighbourhood is all Black and has no road, so only the flips below can change it.
        // Because Y > 0, the tile below always exists.
        GroundItem middle = Tiles.First(t => t.coo.X > 0 && t.coo.X < 4 && t.coo.Y > 0
            && new[] { t }.Concat(Stage.GetNearGrid(t)).All(n => n.State == GroundState.Black && !Stage.HasRoad(n)));
        GroundItem below = Tile(middle.coo.X, middle.coo.Y - 1);
        // The middle tile is emptied, then hidden enemies are placed directly to its left and
        // right.
        middle.ClearContext();
        IEnemy left = HideEnemy(2001, Tile(middle.coo.X - 1, middle.coo.Y));
        IEnemy right = HideEnemy(2001, Tile(middle.coo.X + 1, middle.coo.Y));
        // Revealing the left enemy plays the flip sound and marks middle EnemyNear. The tile below
        // is diagonal to that enemy and stays Black.
        Flip(left.grid.groundItem);
        Assert.StartsWith("翻方块", Engine.Sounds.Last());
        Assert.Equal(GroundState.EnemyNear, middle.State);
        Assert.Equal(GroundState.Black, below.State);
        Flip(right.grid.groundItem);

        // Middle stays EnemyNear while either revealed neighbour enemy is alive. Only the second
        // death turns it CanClick.
        left.TakeMagicDamage(999);
        Assert.Equal(GroundState.EnemyNear, middle.State);
        right.TakeMagicDamage(999);
        Assert.Equal(GroundState.CanClick, middle.State);

        // Opening middle in turn makes the tile below it CanClick.
        Click(middle);
        Assert.Equal(GroundState.Open, middle.State);
        Assert.Equal(GroundState.CanClick, below.State);
    }

    [Fact]
    public void ARemoteEnemyIsFoughtOnlyFromAnOpenNeighbour_AndShootsAfterEachAction()
    {
        NewRun(0, 5);
        // With no dodge, the archer's shot always lands, so the hero's HP can be checked exactly.
        Hero.MinusDodge(Hero.Dodge);
        // The enemy from 2010 is placed on an empty, Black, road-free tile, which is then forced
        // open. Its neighbours are not opened yet, so clicking it leaves its HP unchanged.
        GroundItem tile = Tiles.First(t => t.Emtpy && t.State == GroundState.Black && !Stage.HasRoad(t));
        IEnemy archer = HideEnemy(2010, tile);
        tile.SetCanClick();
        tile.StrongOpen(false);
        int hp = archer.HP;
        Click(tile);
        Assert.Equal(hp, archer.HP);

        int heroHP = Hero.HP;
        // The flipped tile is not next to the archer, yet after the flip the hero has lost exactly
        // one archer ATK.
        Flip(Tiles.First(t => t.Emtpy && t.State == GroundState.Black && !Stage.GetNearGrid(t).Contains(tile)), 2);
        Assert.Equal(heroHP - archer.ATK, Hero.HP);

        // Once a closed, empty neighbour of the archer is flipped open, clicking the archer does
        // damage it.
        Flip(Stage.GetNearGrid(tile).First(t => t.State != GroundState.Open && t.Emtpy));
        Click(tile);
        Assert.True(archer.HP < hp);
    }
}
