/*
 * Tests the hero's combat arithmetic (armour, dodge, crit, magic resist, revive) and how buffs
 * count rounds. Each test starts its own run. Steady zeroes the hero's dodge and crit, so hits
 * neither miss nor crit unless a test sets them. Expected values are built from the hero's current
 * ATK or HP, so the checks hold whatever the starting stats are.
 */
using System.Linq;
using UnityHost;
using Xunit;
using static TestGame;

/// <summary>
/// The hero's fighting rules and the buffs.
/// </summary>
[Collection("Game")]
public class CombatTests
{
    static void Steady()
    {
        Hero.MinusDodge(Hero.Dodge);
        Hero.MinusCrit(Hero.Crit);
    }

    [Fact]
    public void ARunStartsWithTheRunStartPassives()
    {
        // Passives 0, 1, 2, 3 and 5 are set to level 1 only while NewRun builds the hero, then put
        // back to 0 so later tests start without them. The run keeps the bonuses it applied at
        // start: each stat equals the base from the attributes for 1001 plus that passive's
        // EffectValue[1].
        PassiveItem[] passives = DataController.PassiveList;
        foreach (int i in new[] { 0, 1, 2, 3, 5 })
        {
            passives[i].Level = 1;
        }
        NewRun(0, 10);
        foreach (int i in new[] { 0, 1, 2, 3, 5 })
        {
            passives[i].Level = 0;
        }
        PlayerAttr cat = DataController.GetPlayerAttr(1001);
        Assert.Equal(cat.HPMax + passives[0].EffectValue[1], Hero.HPMAX);
        Assert.Equal(cat.HPMax + passives[0].EffectValue[1], Hero.HP);
        Assert.Equal(cat.Attack + passives[1].EffectValue[1], Hero.ATK);
        Assert.Equal(cat.Armor + passives[2].EffectValue[1], Hero.Armor);
        Assert.Equal(cat.Crit + passives[3].EffectValue[1], Hero.Crit);
        Assert.Equal(cat.Meat + passives[5].EffectValue[1], Hero.MeatCount);
    }

    [Fact]
    public void ArmourTakesAHitFirst_AndWearsTheWornItems()
    {
        NewRun(0, 11);
        Steady();
        // The hero has 5 armour of its own plus item 3034. An attack of 3 costs no HP and leaves
        // the item at 2 with the armour text at 7. So the whole hit came off the worn item (5 down
        // to 2) while the hero's own 5 stayed.
        Hero.PlusArmor(5);
        KnapsackItem vest = DataController.GetItemByID(3034);
        Facade.Dress(vest);
        IEnemy enemy = Target();
        enemy.attr.Attack = 3;
        int hp = Hero.HP;
        enemy.Attack(Hero);
        Assert.Equal(hp, Hero.HP);
        Assert.Equal(2, vest.Armor);
        Assert.Equal("7", Text("bottom/Armor/ArmorText"));
        // After undressing, armour is back to the hero's own 5. An attack of 13 then spends all 5
        // armour, and the remaining 13 - 5 = 8 comes off HP, shown in the HP text.
        Facade.Undress(vest);
        Assert.Equal(5, Hero.Armor);

        enemy.attr.Attack = 13;
        enemy.Attack(Hero);
        Assert.Equal(0, Hero.Armor);
        Assert.Equal(hp - 8, Hero.HP);
        Assert.Equal((hp - 8).ToString(), Text("bottom/HP/HPText"));
    }

    [Fact]
    public void DodgeCritAndArmourAttack_AndLikeStoneMakesEveryHitLand()
    {
        NewRun(0, 12);
        Steady();
        IEnemy enemy = Target();
        // With enemy dodge at 100, the hero's hit misses. The enemy stays at Target's 50 HP and
        // the Dodge message appears once the 0.5 s wait has passed.
        enemy.attr.Dodge = 100;
        Hero.Attack(enemy);
        Engine.Wait(0.5f);
        Assert.Equal(50, enemy.HP);
        Assert.Contains(Loc("Dodge"), Engine.Messages);

        // With item 3010 worn, the hit lands for full ATK despite the enemy's 100 dodge.
        Facade.Dress(DataController.GetItemByID(3010));
        int atk = Hero.ATK;
        Hero.Attack(enemy);
        Assert.Equal(50 - atk, enemy.HP);

        // With 100 crit and skills[2] at level 2, a crit deals atk * 220 / 100 in integer
        // division. For example, an ATK of 4 deals 8.
        Hero.PlusCrit(100);
        Hero.skills[2].Level = 2;
        Hero.Attack(enemy);
        Assert.Equal(50 - atk - atk * 220 / 100, enemy.HP);

        Hero.MinusCrit(100);
        // With skills[4] at level 3 and no hero armour, a hit deals plain ATK. With 1 armour, it
        // deals ATK + 3.
        Hero.skills[4].Level = 3;
        Hero.Attack(enemy);
        Assert.Equal(50 - atk - atk * 220 / 100 - atk, enemy.HP);
        Hero.PlusArmor(1);
        Hero.Attack(enemy);
        Assert.Equal(50 - atk - atk * 220 / 100 - atk - (atk + 3), enemy.HP);

        // Once 3010 is taken off, the enemy's 100 dodge makes the hit miss again and HP stays
        // where it was.
        Facade.Undress(DataController.GetItemByID(3010));
        Hero.Attack(enemy);
        Assert.Equal(50 - atk - atk * 220 / 100 - atk - (atk + 3), enemy.HP);
    }

    [Fact]
    public void MagicResistCutsMagicDamage_ALifeSkillCancelsDeath_AndHPStopsAtZero()
    {
        NewRun(0, 13);
        int hp = Hero.HP;
        // With 2 magic resist, a 5-point hit costs 3 and a 1-point hit costs nothing, so the total
        // loss is 3.
        Hero.MagicResistNumber += 2;
        Hero.TakeMagicDamage(5);
        Hero.TakeMagicDamage(1);
        Assert.Equal(hp - 3, Hero.HP);

        // When skills[5]'s first effect value is 100, a lethal hit leaves the hero at 1 HP without
        // the RelivePanel. When it is 0, HP stops at 0 rather than going negative, and the text
        // reads "0".
        Hero.skills[5].EffecfValueArray[0] = 100;
        Hero.TakeMagicDamage(999);
        Assert.Equal(1, Hero.HP);
        Assert.False(Shown("RelivePanel"));

        Hero.skills[5].EffecfValueArray[0] = 0;
        Hero.TakeMagicDamage(999);
        Assert.Equal(0, Hero.HP);
        Assert.Equal("0", Text("bottom/HP/HPText"));
    }

    [Fact]
    public void ABuffLastsItsRounds_AndOneThatEndsDoesNotMakeTheNextSkipItsRound()
    {
        NewRun(0, 14);
        int atk = Hero.ATK;
        // Aggressive adds 5 ATK and starts at 10 rounds. After nine actions the counter reads 1,
        // and the tenth removes both the bonus and the buff icon; the 0.1 s wait lets the icon go.
        Hero.PutBuff(new Aggressive(Hero));
        Assert.Equal(atk + 5, Hero.ATK);
        Assert.Equal("10", Text("BuffGrid/Buff(Clone)/Round"));
        for (int i = 0; i < 9; i++)
        {
            Hero.OnPlayerAction();
        }
        Assert.Equal("1", Text("BuffGrid/Buff(Clone)/Round"));
        Hero.OnPlayerAction();
        Engine.Wait(0.1f);
        Assert.Equal(atk, Hero.ATK);
        Assert.False(Shown("BuffGrid/Buff(Clone)"));

        // Bleed and Poison are applied together. Over two actions they take 6 HP in total, so
        // neither buff lost its tick on either action.
        int hp = Hero.HP;
        Hero.PutBuff(new Bleed(Hero));
        Hero.PutBuff(new Poison(Hero));
        Hero.OnPlayerAction();
        Hero.OnPlayerAction();
        Assert.Equal(hp - 6, Hero.HP);
    }

    [Fact]
    public void PoisonBlocksHealing_AndCleaningTakesOnlyTheBadBuffs()
    {
        NewRun(0, 15);
        // Taking 10 damage first leaves room to heal. While poisoned, a heart restores nothing,
        // and no "+7" message appears among the messages logged since the heart.
        Hero.TakeMagicDamage(10);
        int hp = Hero.HP;
        Hero.PutBuff(new Poison(Hero));
        Hero.PutBuff(new Aggressive(Hero));
        int messages = Engine.Messages.Count;
        Facade.GetHeart();
        Engine.Wait(0.1f);
        Assert.Equal(hp, Hero.HP);
        Assert.DoesNotContain("+7", Engine.Messages.Skip(messages));

        int atk = Hero.ATK;
        // CleanBuff(false) keeps Aggressive (ATK unchanged) but lifts the poison, so the next
        // heart heals 7. CleanBuff(true) also removes Aggressive and its 5 ATK.
        Hero.CleanBuff(false);
        Assert.Equal(atk, Hero.ATK);
        Facade.GetHeart();
        Assert.Equal(hp + 7, Hero.HP);
        Hero.CleanBuff(true);
        Assert.Equal(atk - 5, Hero.ATK);
    }
}
