/*
 * Tests what equipment adds and removes, the skills carried by equipment, and single-use items.
 * Items come from DataController by ID and are worn with Facade.Dress. Usable items are consumed
 * through UseItem, and targeted ones then take a Click on the button for an enemy's tile. Stats
 * fixes the order in which hero stats are compared. TargetOf builds the target button name from an
 * enemy's tile coordinates.
 */
using System.Linq;
using Xunit;
using static TestGame;

/// <summary>
/// Equipment and its skills, and the usable items.
/// </summary>
[Collection("Game")]
public class ItemTests
{
    static int[] Stats()
    {
        return new[] { Hero.ATK, Hero.HP, Hero.HPMAX, Hero.Armor, Hero.Dodge, Hero.Crit };
    }

    static string TargetOf(IEnemy enemy)
    {
        return "Target_" + enemy.grid.groundItem.coo.X + "_" + enemy.grid.groundItem.coo.Y;
    }

    [Fact]
    public void UndressingTakesOffExactlyWhatDressingAdded()
    {
        NewRun(0, 21);
        int[] before = Stats();
        // Worn together, items 3003, 3041 and 3033 add +1 ATK, +13 HP and HPMAX, +16 armour, +3
        // dodge and +2 crit. Undressing them must return every stat exactly and empty equipList.
        KnapsackItem[] items = new[] { 3003, 3041, 3033 }.Select(DataController.GetItemByID).ToArray();
        foreach (var item in items)
        {
            Facade.Dress(item);
        }
        Assert.Equal(new[] { before[0] + 1, before[1] + 13, before[2] + 13, before[3] + 16, before[4] + 3, before[5] + 2 }, Stats());
        Assert.Equal(3, Hero.equipList.Count);
        foreach (var item in items)
        {
            Facade.Undress(item);
        }
        Assert.Equal(before, Stats());
        Assert.Empty(Hero.equipList);
    }

    [Fact]
    public void EquipmentSkillsActWhileWorn_AndStopWhenTakenOff()
    {
        NewRun(0, 22);
        Hero.MinusDodge(Hero.Dodge);
        // While items 3008, 3028 and 3012 are worn, a newly placed 2028 enemy at once loses one
        // hero ATK. Its own attack on the hero costs it half its ATK. A 2003 enemy placed now
        // vanishes and leaves its tile empty, and the next floor adds 7 armour.
        KnapsackItem[] items = new[] { 3008, 3028, 3012 }.Select(DataController.GetItemByID).ToArray();
        foreach (var item in items)
        {
            Facade.Dress(item);
        }
        IEnemy enemy = PutEnemy(2028);
        Assert.Equal(enemy.HPMAX - Hero.ATK, enemy.HP);
        int hp = enemy.HP;
        enemy.Attack(Hero);
        Assert.Equal(hp - enemy.ATK / 2, enemy.HP);
        IEnemy slime = PutEnemy(2003);
        Assert.False(slime.grid.gameObject.activeSelf);
        Assert.True(slime.grid.groundItem.Emtpy);
        int armor = Hero.Armor;
        Stage.GoNextFloor();
        Assert.Equal(armor + 7, Hero.Armor);

        // Once the items are off, a new 2028 enemy keeps full HP through its own attack, and the
        // next floor does not raise armour.
        foreach (var item in items)
        {
            Facade.Undress(item);
        }
        armor = Hero.Armor;
        enemy = PutEnemy(2028);
        Assert.Equal(enemy.HPMAX, enemy.HP);
        enemy.Attack(Hero);
        Assert.Equal(enemy.HPMAX, enemy.HP);
        Stage.GoNextFloor();
        Assert.True(Hero.Armor <= armor);
    }

    [Fact]
    public void SelfItemsDoTheirEffect_AndAreUsedUp()
    {
        NewRun(0, 23);
        Hero.TakeMagicDamage(12);
        int meat = Hero.MeatCount, armor = Hero.Armor, atk = Hero.ATK;
        // Items 3045, 3051 and 3052 add 2 meat, 10 armour and 5 ATK.
        UseItem(3045);
        UseItem(3051);
        UseItem(3052);
        Assert.Equal(meat + 2, Hero.MeatCount);
        Assert.Equal(armor + 10, Hero.Armor);
        Assert.Equal(atk + 5, Hero.ATK);

        // Item 3053, used while poisoned, leaves the 5 ATK in place, and a heart then heals 7,
        // which shows the poison is gone. An empty knapsack shows every item was used up.
        Hero.PutBuff(new Poison(Hero));
        UseItem(3053);
        Assert.Equal(atk + 5, Hero.ATK);
        int hp = Hero.HP;
        Facade.GetHeart();
        Assert.Equal(hp + 7, Hero.HP);
        Assert.All(Panel<KnapsackPanel>().itemArray, grid => Assert.True(grid.Empty));
    }

    [Fact]
    public void TargetedItemsActOnThePickedEnemy_AndAreKeptWhenNoEnemyIsPicked()
    {
        NewRun(0, 24);
        Hero.MinusDodge(Hero.Dodge);
        // With the hero's dodge removed and the enemy's attack at 3, item 3046 opens
        // SelectTargetPanel. Picking the door tile instead of an enemy closes the panel, does no
        // damage and keeps the item.
        IEnemy enemy = Target(60);
        enemy.attr.Attack = 3;
        int hp = enemy.HP;
        UseItem(3046);
        Assert.True(Shown("SelectTargetPanel"));
        GroundItem door = TileWith<Door>();
        Click("Target_" + door.coo.X + "_" + door.coo.Y);
        Assert.False(Shown("SelectTargetPanel"));
        Assert.Equal(hp, enemy.HP);
        // On the enemy, 3046 deals 8 at once and 2 more on the next action, after which the
        // knapsack is empty.
        UseItem(3046, false);
        Click(TargetOf(enemy));
        Assert.Equal(hp - 8, enemy.HP);
        Stage.OnPlayerAction();
        Assert.Equal(hp - 10, enemy.HP);
        Assert.All(Panel<KnapsackPanel>().itemArray, grid => Assert.True(grid.Empty));

        // Item 3047 kills the 2033 enemy outright.
        IEnemy earth = PutEnemy(2033);
        UseItem(3047);
        Click(TargetOf(earth));
        Assert.True(earth.HP <= 0);

        hp = enemy.HP;
        int atk = enemy.ATK;
        // Item 3050 cuts the enemy's ATK by 2, and on the next action the enemy's HP has dropped
        // by 5 from before the item.
        UseItem(3050);
        Click(TargetOf(enemy));
        Assert.Equal(atk - 2, enemy.ATK);
        Stage.OnPlayerAction();
        Assert.Equal(hp - 2 - 3, enemy.HP);

        int heroHP = Hero.HP;
        // After 3048, clicking the enemy costs the hero nothing while the enemy's HP falls
        // further.
        UseItem(3048);
        Click(TargetOf(enemy));
        Click(enemy.grid.groundItem);
        Assert.Equal(heroHP, Hero.HP);
        Assert.True(enemy.HP < hp - 5);

        // Item 3049 makes the enemy dizzy. The first click ends the dizziness and the hero still
        // loses one ATK. The next click costs one ATK again.
        UseItem(3049);
        Click(TargetOf(enemy));
        Assert.True(enemy.isDizziness);
        int strike = enemy.ATK;
        Click(enemy.grid.groundItem);
        Assert.False(enemy.isDizziness);
        Assert.Equal(heroHP - strike, Hero.HP);
        heroHP = Hero.HP;
        Click(enemy.grid.groundItem);
        Assert.Equal(heroHP - enemy.ATK, Hero.HP);
    }
}
