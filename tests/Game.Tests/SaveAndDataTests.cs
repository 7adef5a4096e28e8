/*
 * Checks that a saved run comes back unchanged and that the data and localization tables agree
 * with the code that reads them. The save test builds up hero state through the same clicks and
 * game calls play uses, snapshots it, saves, loads and compares. The data test cross-checks IDs,
 * enemy classes, stage lists, item skills and trigger chains against the tables, and uses
 * reflection to check the controller methods the tables name. The text test collects every key the
 * tables and classes use and requires it in both languages, with a "{0}" placeholder where a value
 * is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static TestGame;

/// <summary>
/// The saved run, and the data and text files.
/// </summary>
[Collection("Game")]
public class SaveAndDataTests
{
    /// <summary>
    /// Packs the hero's stats, counters, relive flag, third skill level and the floor into one int
    /// array, so a single Assert.Equal compares them all in order; the bool becomes 1 or 0.
    /// </summary>
    static int[] Snapshot()
    {
        return new[] { Hero.ATK, Hero.HP, Hero.HPMAX, Hero.Armor, Hero.Dodge, Hero.Crit, Hero.MeatCount,
            Hero.KillNum, Hero.eliteNum, Hero.bossNum, Hero.Relived ? 1 : 0, Hero.skills[2].Level, Stage.Floor };
    }

    [Fact]
    public void SaveThenContinueRestoresTheHeroExactly()
    {
        NewRun(0, 41);
        Stage.GoNextFloor();
        // The last two IDs are the same, so the bag ends up with one stack of two; the count check
        // after loading relies on this.
        foreach (int id in new[] { 3014, 3043, 3044, 3044 })
        {
            Facade.GetItem(DataController.GetItemByID(id));
        }
        // Wears two pieces of gear through the knapsack panel, a slot click followed by the dress
        // button each time, so equipList holds 3014 and 3043 when the run is saved.
        Click("OnClickKnapsackButton");
        Click("Items/Item0");
        Click("OnClickDressButton");
        Click("Items/Item1");
        Click("OnClickDressButton");
        Click("KnapsackPanel/OnClickExit");
        // Killing an elite and taking a hit from a second enemy moves the kill counters and HP
        // away from their starting values, so the save has something to restore.
        IEnemy enemy = PutEnemy(2001);
        enemy.type = EnemyType.Elite;
        enemy.TakeMagicDamage(999);
        enemy = PutEnemy(2001);
        enemy.attr.Attack = 9;
        enemy.Attack(Hero);
        Hero.PlusCrit(7);
        Hero.Relived = true;
        Hero.skills[2].Level = 2;
        Facade.GetMeat(3);
        int[] before = Snapshot();
        int[] armors = Hero.equipList.Select(item => item.Armor).ToArray();
        // Added after the snapshot, so the comparison is against the hero as it was before the
        // buff.
        Hero.PutBuff(new Aggressive(Hero));

        Click("OnClickSystemButton");
        Click("OnClickSave");
        Click("OnClickLoad", 1);
        Assert.Equal(before, Snapshot());
        Assert.Equal(new[] { 3014, 3043 }, Hero.equipList.Select(item => item.ID));
        // Armor is compared per worn item, not only by ID, so each restored item must carry the
        // same values it had when worn.
        Assert.Equal(armors, Hero.equipList.Select(item => item.Armor));
        KnapsackPanel knapsack = Panel<KnapsackPanel>();
        Assert.Equal(3014, knapsack.WeaponFu.item.ID);
        Assert.Equal(2, knapsack.itemArray.Single(grid => !grid.Empty).Count);
        // Checks the floor label as well as Stage.Floor, so the panel must show the loaded floor.
        Assert.Equal("2", Text("GamePanel/Floor"));
    }

    [Fact]
    public void EveryIDTheCodeAsksForIsInTheTables()
    {
        // Fills DataController's tables before the static lookups below use them.
        Panel<DataController>().InitDict();
        foreach (var id in new[] { 1001, 1002, 1003 })
        {
            Assert.NotNull(DataController.GetPlayerAttr(id));
        }
        // Each IEnemy subclass must have exactly one row with the same Name, and no row may name a
        // missing class; sorting both lists makes the match independent of order.
        string[] enemyClasses = typeof(IEnemy).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(IEnemy))).Select(t => t.Name).ToArray();
        Dictionary<int, EnemyAttr> enemies = ReadMessage.ReadJosn<int, EnemyAttr>("Data/EnemyDataInfo");
        Assert.Equal(enemyClasses.OrderBy(n => n), enemies.Values.Select(e => e.Name).OrderBy(n => n));
        Assert.Equal("TinySlime", enemies[2019].Name);

        Dictionary<int, StageData> stages = DataController.StageDict;
        Assert.Equal(Enumerable.Range(1, 10), stages.Keys.OrderBy(k => k));
        // Only 5 and 10 are boss stages, and they must come out of the dictionary's values in that
        // order.
        Assert.Equal(new[] { 5, 10 }, stages.Values.Where(s => s.bossStage).Select(s => s.ID));
        List<int> placed = new List<int>();
        foreach (var stage in stages.Values)
        {
            // The melee list is split without RemoveEmptyEntries, so every stage must name at
            // least one melee enemy; the archer list may be empty.
            int[] melee = stage.enemyList.Split(';').Select(int.Parse).ToArray();
            int[] archers = stage.archerList.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            Assert.All(melee, id => Assert.False(enemies[id].Remote));
            Assert.All(archers, id => Assert.True(enemies[id].Remote));
            // Melee enemies on boss stages do not count as placed.
            placed.AddRange(melee.Where(id => !stage.bossStage));
            placed.AddRange(archers);
        }
        // Every table enemy except 2019, 2020 and 2038 must be placed somewhere, and nothing else
        // may be; Distinct drops repeats across stages.
        Assert.Equal(enemies.Keys.Where(id => id != 2019 && id != 2020 && id != 2038).OrderBy(id => id), placed.Distinct().OrderBy(id => id));

        for (int id = 3001; id <= 3053; id++)
        {
            KnapsackItem item = DataController.GetItemByID(id);
            // IDs 3001 to 3043 are equipment and 3044 to 3053 are usable items.
            Assert.Equal(id <= 3043 ? KnapsackItemType.Equipm : KnapsackItemType.UserItem, item.ItemType);
        }
        Assert.Equal(4, Enumerable.Range(3001, 43).Select(id => DataController.GetItemByID(id).equipType).Distinct().Count());
        // Type.GetMethod only finds public methods, so each named skill must be public on its
        // controller.
        string[] itemMethods = Enumerable.Range(3044, 10).Select(id => DataController.GetItemByID(id).Skills[0]).ToArray();
        Assert.All(itemMethods, name => Assert.NotNull(typeof(ItemSkillController).GetMethod(name)));
        // Equipment with null Skills adds no names.
        Assert.All(Enumerable.Range(3001, 43).SelectMany(id => DataController.GetItemByID(id).Skills ?? new string[0]),
            name => Assert.NotNull(typeof(EquipSkillController).GetMethod(name)));

        Assert.Equal(9, DataController.PassiveList.Length);
        foreach (var trigger in Enumerable.Range(5001, 17).Select(DataController.GetTriggerItem))
        {
            // Walks each trigger chain from 5001 to 5017 while either reward is "GoNext", and
            // checks each NextID exists before it is fetched.
            for (TriggerItem item = trigger; item.LeftRewardMethod == "GoNext" || item.RightRewardMethod == "GoNext"; item = DataController.GetTriggerItem(item.NextID))
            {
                Assert.True(DataController.TriggerDict.ContainsKey(item.NextID));
            }
        }
        Assert.All(DataController.TriggerDict.Values.SelectMany(t => new[] { t.LeftRewardMethod, t.RightRewardMethod }),
            name => Assert.NotNull(typeof(TriggerUIPanel).GetMethod(name)));
    }

    [Fact]
    public void EveryTextKeyIsInBothLanguages_AndTextsWithAValueCarryIt()
    {
        DialogItem[] chinese = ReadMessage.ReadJson<DialogItem>("Localization/Chinese");
        DialogItem[] english = ReadMessage.ReadJson<DialogItem>("Localization/English");
        // Both files must list the same keys in the same order.
        Assert.Equal(chinese.Select(d => d.key), english.Select(d => d.key));

        List<string> keys = new List<string> { "Dodge", "coin", "food", "Use", "GiveUp", "Introduction" };
        keys.AddRange(Enumerable.Range(1, 6).Select(i => "ZJSM" + i));
        keys.AddRange(ReadMessage.ReadJson<PlayerAttr>("Data/PlayerDataInfo").Select(a => a.Des));
        keys.AddRange(ReadMessage.ReadJson<EnemyAttr>("Data/EnemyDataInfo").Select(a => a.Des));
        keys.AddRange(ReadMessage.ReadJson<KnapsackItem>("Data/KnapsackItemInfo").Select(a => a.Des));
        keys.AddRange(DataController.TriggerDict.Values.SelectMany(t => new[] { t.DesString, t.leftString, t.rightString, t.leftEndString, t.rightEndString }).Where(k => k != null));
        // Each IBaseTrap subclass is built with its parameterless constructor only to read its
        // DesKey.
        keys.AddRange(typeof(IBaseTrap).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(IBaseTrap)))
            .Select(t => ((IBaseTrap)Activator.CreateInstance(t)).DesKey).Where(k => k != null));
        // ToDictionary throws on a repeated key, so each language file must have unique keys.
        foreach (var dict in new[] { chinese, english }.Select(d => d.ToDictionary(i => i.key, i => i.value)))
        {
            Assert.All(keys, key => Assert.True(dict.ContainsKey(key), key));
            Assert.All(DataController.PassiveList, p => Assert.Contains("{0}", dict[p.Des]));
            foreach (var skill in new Player[] { new Cat(), new Dog(), new Rabbit() }.SelectMany(p => p.skills))
            {
                // A skill's text has "{0}" exactly when the skill is passive.
                Assert.Equal(!skill.Active, dict[skill.Des].Contains("{0}"));
            }
        }
    }
}
