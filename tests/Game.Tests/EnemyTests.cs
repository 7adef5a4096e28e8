/*
 * Tests enemy traits that act beyond the enemy itself: breeding onto tiles, taking hits for
 * others, exploding on a timer, answering hits, and boosting other enemies. Enemies are placed
 * with HideEnemy, which puts one on a hidden tile that is then revealed with Flip, or with
 * PutEnemy. The traits are then triggered with direct attacks, magic damage or Stage actions.
 */
using System.Linq;
using Xunit;
using static TestGame;

/// <summary>
/// Enemy traits that reach the board, the controller and the hero.
/// </summary>
[Collection("Game")]
public class EnemyTests
{
    [Fact]
    public void ASlimeBreedsTinySlimesOnItsTileAndAnOpenNeighbour()
    {
        // The chosen tile has an empty Black neighbour. Once both are open, killing the 2003 slime
        // leaves a TinySlime with ID 2019 on its own tile and another on that neighbour.
        NewRun(0, 31);
        GroundItem tile = Tiles.First(t => t.Emtpy && t.State == GroundState.Black
            && Stage.GetNearGrid(t).Any(n => n.Emtpy && n.State == GroundState.Black));
        GroundItem near = Stage.GetNearGrid(tile).First(n => n.Emtpy && n.State == GroundState.Black);
        IEnemy slime = HideEnemy(2003, tile);
        Flip(tile);
        Flip(near);
        slime.TakeMagicDamage(999);
        Assert.Equal("TinySlime", tile.Vessel.GetComponent<EnemyGrid>().enemy.attr.Name);
        Assert.Equal("TinySlime", near.Vessel.GetComponent<EnemyGrid>().enemy.attr.Name);
        Assert.Equal(2019, near.Vessel.GetComponent<EnemyGrid>().enemy.attr.ID);
    }

    [Fact]
    public void ATankTakesTheHitsMeantForTheOthers_UntilItDies()
    {
        NewRun(0, 32);
        // While the revealed 2028 tank lives, the hero's attack on the other enemy hits the tank
        // for full ATK instead. With crit zeroed and the other's dodge at 0, both HP checks are
        // exact. After the tank dies, hits reach the other enemy.
        IEnemy tank = HideEnemy(2028);
        Flip(tank.grid.groundItem);
        IEnemy other = PutEnemy(2001);
        other.attr.Dodge = 0;
        int tankHP = tank.HP, otherHP = other.HP;
        Hero.MinusCrit(Hero.Crit);
        Hero.Attack(other);
        Assert.Equal(otherHP, other.HP);
        Assert.Equal(tankHP - Hero.ATK, tank.HP);
        tank.TakeMagicDamage(999);
        Hero.Attack(other);
        Assert.Equal(otherHP - Hero.ATK, other.HP);
    }

    [Fact]
    public void ASlimeBoomExplodesOnTheThirdActionAfterItAppears()
    {
        NewRun(0, 33);
        // After the 2013 enemy is revealed, the first Stage action does nothing to the hero. The
        // second costs 10 HP and deactivates the enemy's grid.
        IEnemy boom = HideEnemy(2013);
        int hp = Hero.HP;
        Flip(boom.grid.groundItem);
        Stage.OnPlayerAction();
        Assert.Equal(hp, Hero.HP);
        Stage.OnPlayerAction();
        Assert.Equal(hp - 10, Hero.HP);
        Assert.False(boom.grid.gameObject.activeSelf);
    }

    [Fact]
    public void HitTraits_ReflectHealPoisonAndEatMeat()
    {
        NewRun(0, 34);
        Hero.MinusDodge(Hero.Dodge);
        Hero.MinusCrit(Hero.Crit);
        // Attacking 2020 costs the hero 5 HP. The 2006 enemy is first hurt by 3 so that it has
        // room to heal, then heals half its ATK (integer division) by hitting the hero.
        IEnemy leader = PutEnemy(2020);
        int hp = Hero.HP;
        Hero.Attack(leader);
        Assert.Equal(hp - 5, Hero.HP);

        IEnemy leech = PutEnemy(2006);
        leech.TakeMagicDamage(3);
        int leechHP = leech.HP;
        leech.Attack(Hero);
        Assert.Equal(leechHP + leech.ATK / 2, leech.HP);

        hp = Hero.HP;
        // A hit from 2004 makes the following heart leave the hero below the HP recorded before
        // the hit. Killing 2018 takes 2 of the hero's meat.
        PutEnemy(2004).Attack(Hero);
        Facade.GetHeart();
        Assert.True(Hero.HP < hp);

        int meat = Hero.MeatCount;
        PutEnemy(2018).TakeMagicDamage(999);
        Assert.Equal(meat - 2, Hero.MeatCount);
    }

    [Fact]
    public void AHyperEnemyStrengthensTheOthers_AndTheyWeakenWhenItDies()
    {
        NewRun(0, 35);
        // While the revealed 2031 enemy lives, the other enemy has 2 more ATK and 5 more HP. Both
        // bonuses are removed when it dies.
        IEnemy other = PutEnemy(2001);
        int atk = other.ATK, hp = other.HP;
        IEnemy troll = HideEnemy(2031);
        Flip(troll.grid.groundItem);
        Assert.Equal(atk + 2, other.ATK);
        Assert.Equal(hp + 5, other.HP);
        troll.TakeMagicDamage(999);
        Assert.Equal(atk, other.ATK);
        Assert.Equal(hp, other.HP);
    }
}
