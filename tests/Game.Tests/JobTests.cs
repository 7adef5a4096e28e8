/*
 * Plays each player-facing job end to end through the scene that Play builds. The helpers click UI
 * paths, read Text, check Shown, and move time forward with Engine.Wait. Engine.Click throws
 * InvalidOperationException on a button that cannot be pressed, so Assert.Throws around it proves
 * a button is blocked. The Gold property wraps GoldController.Instance.Gold, the currency shown as
 * diamonds and saved under the "CoinSaveName" PlayerPrefs key. Tests that change saved prefs,
 * passive levels or effect values put them back before ending so later tests start from the same
 * state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;
using static TestGame;

/// <summary>
/// One test a job of the game, played through the scene as Play builds it.
/// </summary>
[Collection("Game")]
public class JobTests
{
    /// <summary>
    /// Reads and writes the live currency directly, so a test can set exactly the amount a purchase
    /// or revive needs.
    /// </summary>
    static int Gold
    {
        get { return GoldController.Instance.Gold; }
        set { GoldController.Instance.Gold = value; }
    }

    /// <summary>
    /// A run is started and then quit, and the start panel's OK is confirmed. The later tests show
    /// this ends on the select screen.
    /// </summary>
    static void ToSelectScreen()
    {
        NewRun();
        Panel<SystemPanel>().OnClickQuit();
        Panel<StartPanel>().OnClickOK();
    }

    [Fact]
    public void StartScreen_ContinueRestoresTheSavedRun_AndNewGameAsksFirst()
    {
        NewRun();
        // The run is saved with 5 HP lost. The start screen then offers Load and the game panel is
        // hidden.
        Hero.TakeMagicDamage(5);
        Click("OnClickSystemButton");
        Click("OnClickSave");
        Assert.True(Shown("StartPanel/OnClickLoad"));
        Assert.False(Shown("GamePanel"));

        // Loading returns to the game panel with the HP text at 20 and the floor at 1, as saved.
        Click("OnClickLoad", 1);
        Assert.True(Shown("GamePanel"));
        Assert.False(Shown("StartPanel"));
        Assert.Equal("20", Text("bottom/HP/HPText"));
        Assert.Equal("1", Text("GamePanel/Floor"));

        Click("OnClickSystemButton");
        Click("OnClickSave");
        // Starting a new game while a save exists asks for confirmation first. OK then leads to
        // SelectPanel.
        Click("OnClickStart");
        Assert.True(Shown("StartPanel/Confirm"));
        Click("Confirm/OnClickOK");
        Assert.True(Shown("SelectPanel"));
        Assert.False(Shown("StartPanel"));
    }

    [Fact]
    public void HeroSelect_ShowsLockedHeroes_SkillTexts_LevelsUp_AndTheStoreRefusesRabbit()
    {
        ToSelectScreen();
        // Deleting "ownedRole" and calling Init brings the owned-hero list back to its default
        // before the carousel is checked.
        PlayerPrefs.DeleteKey("ownedRole");
        Panel<SelectPlayerPanel>().Init();
        Click("ShowSelectPlayerPanel");
        // The second hero shows UnlockByFloor and has no decide button.
        Click("OnClickRightButton");
        Assert.True(Shown("SelectPlayerPanel/UnlockByFloor"));
        Assert.False(Shown("OnClickDecideButton"));

        // Buying the third hero shows RotateMask for about a second, then UnlockByBuy remains,
        // because the store refuses. The difficulty button cannot be pressed and the difficulty
        // screen stays hidden.
        Click("OnClickRightButton");
        Click("BuyRabbit", 0.1f);
        Assert.True(Shown("RotateMask"));
        Engine.Wait(1);
        Assert.False(Shown("RotateMask"));
        Assert.True(Shown("SelectPlayerPanel/UnlockByBuy"));
        Assert.Throws<InvalidOperationException>(() => Engine.Click("ShowSelectDifficulty"));
        Assert.False(Shown("SelectDifficulty"));

        // Skill1 shows the "ZJJN6" text. Watching an ad gives 10% experience.
        Click("SelectPlayerPanel/OnClickSkill1");
        Assert.Equal(Loc("ZJJN6"), Text("SkillDes/Text"));
        Click("OnClickLookAds");
        Assert.Equal("10%", Text("SelectPlayerPanel/Exp"));
        // With 200 currency, the gold button raises the hero to level 2 and leaves 20 saved, so
        // the level cost 180.
        Gold = 200;
        Click("OnClickGoldButton");
        Assert.Equal("2", Text("SelectPlayerPanel/Level"));
        Assert.Equal(20, PlayerPrefs.GetInt("CoinSaveName"));
        // Leaving and reopening the panel shows the "ZJSM1" name.
        Click("OnClickBackButton");
        Click("ShowSelectPlayerPanel");
        Assert.Equal(Loc("ZJSM1"), Text("SelectPlayerPanel/Name"));
        Click("OnClickBackButton");

        // Resets the owned heroes so later tests see the default list.
        PlayerPrefs.DeleteKey("ownedRole");
        Panel<SelectPlayerPanel>().Init();
    }

    [Fact]
    public void PassiveUpgrades_CostDiamonds_AndStopAtMax()
    {
        ToSelectScreen();
        Click("OnClickSkillButton");
        // With no currency, upgrading a passive opens ShopPanel instead.
        Gold = 0;
        Click("Passive1/OnClickUpgrade");
        Assert.True(Shown("ShopPanel"));
        Click("ShopPanel/OnClickExit");

        PassiveItem passive = DataController.PassiveList[0];
        // With 1000 currency, five upgrades are made. Before each one the shown cost must match
        // GetExpend, and the costs are summed into cost.
        Gold = 1000;
        int cost = 0;
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(passive.GetExpend.ToString(), Text("Passive0/Expend"));
            cost += passive.GetExpend;
            Click("Passive0/OnClickUpgrade");
        }
        // After five upgrades the cost reads "MAX". The diamonds text and the saved currency both
        // drop by exactly the summed cost, the description is formatted with 30, and the upgrade
        // button no longer responds.
        Assert.Equal("MAX", Text("Passive0/Expend"));
        Assert.Equal((1000 - cost).ToString(), Text("SelectPanel/Diamond"));
        Assert.Equal(1000 - cost, PlayerPrefs.GetInt("CoinSaveName"));
        Assert.Equal(string.Format(Loc("Passive0"), 30), Text("Passive0/Des"));
        Assert.Throws<InvalidOperationException>(() => Engine.Click("Passive0/OnClickUpgrade"));

        // Level 0 is restored and saved so later runs start without this passive.
        passive.Level = 0;
        DataController.SavePassiveLevel();
        Click("OnClickHideSkillPanel");
    }

    [Fact]
    public void Difficulty_EntersARun_AndTheFirstRunShowsTheThreePageIntroduction()
    {
        ToSelectScreen();
        // Deleting "firstGameKey" makes this run count as the first, so the introduction appears.
        PlayerPrefs.DeleteKey("firstGameKey");
        Click("ShowSelectDifficulty");
        Click("OnClickRight");
        Click("OnClickDecide");
        Assert.True(Shown("IntroductionPanel"));
        // The introduction's button cannot be pressed at first.
        Assert.Throws<InvalidOperationException>(() => Engine.Click("IntroductionPanel/OnClickButton"));

        // The wait is the introduction text's length / 40 + 1 seconds. For example, a
        // 200-character text waits 6 seconds.
        Engine.Wait(Loc("Introduction").Length / 40f + 1);
        // Going through the three pages ends on the game panel on floor 1 with stageName set to
        // Difficulty.
        Click("OnClickButton");
        Click("OnClickOne");
        Click("OnClickTwo");
        Click("OnClickThree");
        Assert.True(Shown("GamePanel"));
        Assert.False(Shown("IntroductionPanel"));
        Assert.Equal(StageName.Difficulty, Stage.stageName);
        Assert.Equal("1", Text("GamePanel/Floor"));
    }

    [Fact]
    public void Board_FlipRevealsNeighbours_AndAnEnemyLocksThemUntilItDies()
    {
        NewRun();
        // Flipping an empty Black tile opens it and turns its Black neighbours CanClick.
        GroundItem tile = EmptyTile(GroundState.Black);
        var hidden = Stage.GetNearGrid(tile).Where(t => t.State == GroundState.Black).ToList();
        Flip(tile);
        Assert.Equal(GroundState.Open, tile.State);
        Assert.All(hidden, t => Assert.Equal(GroundState.CanClick, t.State));

        // Slime is excluded because killing one puts a TinySlime back on its tile, which would
        // keep the neighbours locked after the loop below.
        GroundItem enemyTile = Tiles.First(t => !t.Emtpy && t.Vessel.GetComponent<EnemyGrid>() != null
            && t.Vessel.GetComponent<EnemyGrid>().enemy.attr.Name != "Slime");
        Flip(enemyTile);
        // Every neighbour of the revealed enemy that is not Open becomes EnemyNear.
        var near = Stage.GetNearGrid(enemyTile).Where(t => t.State != GroundState.Open).ToList();
        Assert.NotEmpty(near);
        Assert.All(near, t => Assert.Equal(GroundState.EnemyNear, t.State));

        IEnemy enemy = enemyTile.Vessel.GetComponent<EnemyGrid>().enemy;
        int playerHP = Hero.HP, enemyHP = enemy.HP;
        Click(enemyTile);
        // One click must change the hero's HP or the enemy's, or both. Up to 20 more clicks stop
        // once the enemy is dead, after which its neighbours are CanClick again.
        Assert.True(Hero.HP < playerHP || enemy.HP < enemyHP);
        for (int i = 0; i < 20 && enemy.HP > 0; i++)
        {
            Click(enemyTile);
        }
        Assert.All(near, t => Assert.Equal(GroundState.CanClick, t.State));
    }

    [Fact]
    public void EnemyTrait_AGhostTakesOneFromEveryHit_AndDoubleMagic()
    {
        NewRun();
        // Even with 10 extra ATK and the ghost's dodge at 0, a hit takes only 1 HP, and the HP
        // text under the ghost's tile shows the new value. One point of magic damage takes 2.
        Hero.PlusAttack(10);
        IEnemy ghost = PutEnemy(2015);
        ghost.attr.Dodge = 0;
        int hp = ghost.HP;
        Click(ghost.grid.groundItem);
        Assert.Equal(hp - 1, ghost.HP);
        Assert.Equal((hp - 1).ToString(), Text(PathOf(ghost.grid.groundItem) + "/context/" + ghost.grid.name + "/HP/Text"));
        ghost.TakeMagicDamage(1);
        Assert.Equal(hp - 3, ghost.HP);
    }

    [Fact]
    public void PickUps_GoldWithTheDoubleGoldPassive_MeatHeart_AndAnItemLeftByAnElite()
    {
        NewRun();
        // A gold pickup gives 4 to 6.
        GroundItem gold = TileWith<Gold>();
        Flip(gold);
        Click(gold);
        Assert.InRange(Gold, 4, 6);

        // Passive 7's first effect value at 100 doubles the pickup to 8 to 12 and ends the message
        // with "X2". It is reset to 0 straight after the click.
        DataController.PassiveList[7].EffectValue[0] = 100;
        gold = TileWith<Gold>();
        Flip(gold);
        int before = Gold;
        Click(gold);
        DataController.PassiveList[7].EffectValue[0] = 0;
        Assert.InRange(Gold - before, 8, 12);
        Assert.EndsWith("X2", Engine.Messages.Last());

        GroundItem meat = TileWith<Meat>();
        Flip(meat);
        // Meat gives 1 or 2. After 10 damage, a heart leaves the hero 3 below HPMAX, so it healed
        // 7.
        int meatCount = Hero.MeatCount;
        Click(meat);
        Assert.InRange(Hero.MeatCount - meatCount, 1, 2);

        Hero.TakeMagicDamage(10);
        GroundItem heart = TileWith<Heart>();
        Flip(heart);
        Click(heart);
        Assert.Equal(Hero.HPMAX - 3, Hero.HP);

        GroundItem itemTile = null;
        // Up to 12 elite enemies are made and killed until one leaves an ItemGrid on its tile.
        // Picking that item up puts a UserItem into knapsack slot 0.
        for (int i = 0; i < 12 && itemTile == null; i++)
        {
            IEnemy elite = PutEnemy(2001);
            elite.type = EnemyType.Elite;
            elite.TakeMagicDamage(999);
            Engine.Wait(0.5f);
            if (elite.grid.groundItem.Vessel is ItemGrid)
            {
                itemTile = elite.grid.groundItem;
            }
        }
        Click(itemTile);
        Assert.False(itemTile.Vessel.gameObject.activeSelf);
        Assert.False(Panel<KnapsackPanel>().itemArray[0].Empty);
        Assert.Equal(KnapsackItemType.UserItem, Panel<KnapsackPanel>().itemArray[0].item.ItemType);
    }

    [Fact]
    public void Traps_GunCarOpensALine_DetectGlassMarksTheKey_AndTheDodgePassiveSkipsAHit()
    {
        NewRun();
        EnvironmentController env = Panel<EnvironmentController>();
        // The gun car is placed in a row with Y < 3 so that there are tiles above it. Choosing Up
        // turns the gun to 90 degrees.
        GroundItem gunTile = Tiles.First(t => t.Emtpy && t.State == GroundState.Black && t.coo.Y < 3);
        PutTrap(new GunCar(), gunTile);
        Click(gunTile);
        Engine.Click("ArrowPanel/Up");
        Assert.Equal(90, Engine.Find("Gun(Clone)").transform.eulerAngles.z);
        // After 0.5 s every tile above it in the same column, up to Y 5, is Open and trap 2 is
        // inactive.
        Engine.Wait(0.5f);
        for (int y = gunTile.coo.Y + 1; y < 6; y++)
        {
            Assert.Equal(GroundState.Open, Tile(gunTile.coo.X, y).State);
        }
        Assert.False(env.traps[2].gameObject.activeSelf);

        GroundItem glassTile = EmptyTile(GroundState.Black);
        PutTrap(new DetectGlass(), glassTile);
        // With no currency the glass's Use cannot be pressed, so the player gives up.
        Click(glassTile);
        Assert.Throws<InvalidOperationException>(() => Engine.Click("TrapSecletPanel/Use"));
        Click("TrapSecletPanel/GiveUp");
        // With 10 currency, Use spends all 10 and marks the key's tile with the fade mask.
        Gold = 10;
        Click(glassTile);
        Click("TrapSecletPanel/Use");
        Assert.Equal(0, Gold);
        Assert.True(Shown(PathOf(env.key.groundItem) + "/Mask/Fade"));

        int buffs = Panel<GamePanel>().buffGrid.childCount;
        // Passive 4's first effect value at 100 makes the spike miss. The Dodge message appears
        // and no buff is added. The value is reset right after the trap is placed.
        DataController.PassiveList[4].EffectValue[0] = 100;
        GroundItem spikeTile = EmptyTile(GroundState.Black);
        PutTrap(new Spikeweed(), spikeTile);
        DataController.PassiveList[4].EffectValue[0] = 0;
        Assert.Contains(Loc("Dodge"), Engine.Messages);
        Assert.Equal(buffs, Panel<GamePanel>().buffGrid.childCount);
    }

    [Fact]
    public void Trigger_ChainsToTheNextEvent_AndEachSideRunsItsOutcome()
    {
        NewRun();
        GroundItem tile = TileWith<Trigger>();
        Flip(tile);
        // A trigger's panel opens and its Exit cannot be pressed until a choice is made.
        Click(tile);
        Assert.True(Shown("TriggerUIPanel"));
        Assert.Throws<InvalidOperationException>(() => Engine.Click("TriggerUIPanel/Exit"));

        // Event 5001 chains on Left to the 5101 text and then to the 5102 text. Right on 5102
        // costs one meat, shows its end text and hides Left, and after that Exit closes the panel.
        Facade.ShowTriggerUI(DataController.GetTriggerItem(5001));
        Click("TriggerUIPanel/Left");
        Assert.Equal(Loc("T5101_Des"), Text("TriggerUIPanel/Text"));
        Click("TriggerUIPanel/Left");
        Assert.Equal(Loc("T5102_Des"), Text("TriggerUIPanel/Text"));
        int meat = Hero.MeatCount;
        Click("TriggerUIPanel/Right");
        Assert.Equal(meat - 1, Hero.MeatCount);
        Assert.Equal(Loc("T5102_REnd"), Text("TriggerUIPanel/Text"));
        Assert.False(Shown("TriggerUIPanel/Left"));
        Click("TriggerUIPanel/Exit");
        Assert.False(Shown("TriggerUIPanel"));

        // With 10 currency, Left on event 5003 adds 1 HPMAX.
        Gold = 10;
        int maxHP = Hero.HPMAX;
        Facade.ShowTriggerUI(DataController.GetTriggerItem(5003));
        Click("TriggerUIPanel/Left");
        Assert.Equal(maxHP + 1, Hero.HPMAX);

        // Right on event 5010 leaves a living enemy on the trigger's tile.
        Facade.ShowTriggerUI(DataController.GetTriggerItem(5010));
        Click("TriggerUIPanel/Right");
        Assert.True(tile.Vessel.GetComponent<EnemyGrid>().enemy.HP > 0);
    }

    [Fact]
    public void BoardShop_SellsAnOffer_AndBuysBackForItsSellPrice()
    {
        NewRun();
        // Floor two has a shop on the board.
        Stage.GoNextFloor();
        GroundItem shop = TileWith<Shop>();
        Flip(shop);
        Click(shop);
        Assert.True(Shown("KnapsackPanel/ShopBg"));

        // Buying the first offer with 100 currency charges its BuyPrice, which the price text
        // showed, and puts it in knapsack slot 0.
        KnapsackItem offer = Panel<KnapsackPanel>().shopGirds[0].item;
        Gold = 100;
        Click("ShopBg/Shop0");
        Assert.Equal(offer.BuyPrice.ToString(), Text("ShopBg/Price/Text"));
        Click("OnClickBuyButton");
        Assert.Equal(100 - offer.BuyPrice, Gold);
        Assert.Equal(offer.ID, Panel<KnapsackPanel>().itemArray[0].item.ID);

        // Selling it back pays its SellPrice, empties the slot and hides the sell button.
        Click("Items/Item0");
        Click("OnClickSellButton");
        Assert.Equal(100 - offer.BuyPrice + offer.SellPrice, Gold);
        Assert.True(Panel<KnapsackPanel>().itemArray[0].Empty);
        Assert.False(Shown("OnClickSellButton"));
        Click("KnapsackPanel/OnClickExit");
    }

    [Fact]
    public void Knapsack_DressesEverySlot_SwapsDiscardsAndUses()
    {
        NewRun();
        // The seven items fill knapsack slots 0 to 6 in this order.
        foreach (int id in new[] { 3002, 3001, 3014, 3024, 3034, 3044, 3025 })
        {
            Facade.GetItem(DataController.GetItemByID(id));
        }
        KnapsackPanel knapsack = Panel<KnapsackPanel>();
        Click("OnClickKnapsackButton");
        int atk = Hero.ATK, armor = Hero.Armor;

        // Item 3002 goes to the main hand and 3001 to the off hand, adding 3 ATK. The off-hand
        // slot then shows 3001's description.
        Click("Items/Item0");
        Click("OnClickDressButton");
        Click("MainHand");
        Click("Items/Item1");
        Click("OnClickDressButton");
        Click("OffHand");
        Assert.Equal(atk + 3, Hero.ATK);
        Assert.Equal(3001, knapsack.WeaponFu.item.ID);
        Click("WeaponFu");
        Assert.Equal(Loc(knapsack.WeaponFu.item.Des), Text("KnapackBg/Des"));

        // Dressing 3014 fills both hands. It brings ATK to +4, sends 3001 back to slot 0, and
        // sends 3002 to slot 2, the slot 3014 came from.
        Click("Items/Item2");
        Click("OnClickDressButton");
        Assert.Equal(atk + 4, Hero.ATK);
        Assert.Equal(3014, knapsack.WeaponMain.item.ID);
        Assert.Equal(3014, knapsack.WeaponFu.item.ID);
        Assert.Equal(3002, knapsack.itemArray[2].item.ID);
        Assert.Equal(1, knapsack.itemArray[2].Count);
        Assert.Equal(3001, knapsack.itemArray[0].item.ID);

        // Items 3024 and 3034 add 3 and 5 armour. Dressing 3025 swaps out 3024 into slot 6, which
        // gives armour + 5 + 3025's armour.
        Click("Items/Item3");
        Click("OnClickDressButton");
        Click("Items/Item4");
        Click("OnClickDressButton");
        Assert.Equal(armor + 3 + 5, Hero.Armor);
        Click("Items/Item6");
        Click("OnClickDressButton");
        Assert.Equal(3025, knapsack.Helmet.item.ID);
        Assert.Equal(3024, knapsack.itemArray[6].item.ID);
        Assert.Equal(armor + 5 + DataController.GetItemByID(3025).Armor, Hero.Armor);

        // Discarding empties slot 6.
        Click("Items/Item6");
        Click("OnClickDiscardButton");
        Assert.True(knapsack.itemArray[6].Empty);

        // After 10 damage, using item 3044 heals 10, empties its slot and closes the knapsack.
        Hero.TakeMagicDamage(10);
        int hp = Hero.HP;
        Click("Items/Item5");
        Click("OnClickUseButton");
        Assert.Equal(hp + 10, Hero.HP);
        Assert.True(knapsack.itemArray[5].Empty);
        Assert.False(Shown("KnapsackPanel"));
    }

    [Fact]
    public void HeroSkills_ClawAndCure_RechargeOnTheNextFloor_AndUpgradeToMax()
    {
        NewRun();
        int meat = Hero.MeatCount, atk = Hero.ATK;
        // Skill1 costs one meat and adds 5 ATK as a buff.
        Click("GamePanel/OnClickSkill1");
        Assert.Equal(meat - 1, Hero.MeatCount);
        Assert.Equal(atk + 5, Hero.ATK);
        Assert.Equal(1, Panel<GamePanel>().buffGrid.childCount);

        // After 10 damage, Skill2 leaves the hero 3 below HPMAX, so it heals 7. It cannot be
        // pressed again until the next floor.
        Hero.TakeMagicDamage(10);
        Click("GamePanel/OnClickSkill2");
        Assert.Equal(Hero.HPMAX - 3, Hero.HP);
        Assert.Throws<InvalidOperationException>(() => Engine.Click("GamePanel/OnClickSkill2"));
        Stage.GoNextFloor();
        Click("GamePanel/OnClickSkill2");

        // The skill upgrades cost 100, 200 and 300. After three of them, both the level and the
        // cost read "MAX" and the button is blocked.
        Click("OnClickSkillPanel");
        Click("SkillPanel/Skill2");
        Gold = 1000;
        for (int i = 0; i < 3; i++)
        {
            Click("SkillPanel/OnClickUpgrade");
        }
        Assert.Equal("MAX", Text("SkillPanel/Skill2/Level"));
        Assert.Equal("MAX", Text("SkillPanel/OnClickUpgrade/Gold"));
        Assert.Equal(1000 - 100 - 200 - 300, Gold);
        Assert.Throws<InvalidOperationException>(() => Engine.Click("SkillPanel/OnClickUpgrade"));
        Click("SkillPanel/OnClickExit");
    }

    [Fact]
    public void KeyAndDoor_LeadOn_TheNPCRewards_TheBossFloorUnlocksDogAndAStatPick_TheLastFloorPays()
    {
        NewRun();
        GroundItem key = TileWith<DoorKey>();
        Flip(key);
        // The key is picked up and Skill2 is spent before the 5 damage, so the door's effects can
        // be checked.
        Click(key, 2);
        Click("GamePanel/OnClickSkill2");
        Hero.skills[3].Level = 1;
        Hero.TakeMagicDamage(5);
        // Going through the door reaches floor 2 with Skill2 ready again. The hero is 2 below
        // HPMAX, so skills[3] at level 1 healed 3 of the 5 lost.
        Click(TileWith<Door>());
        Assert.Equal("2", Text("GamePanel/Floor"));
        Assert.Equal(Hero.HPMAX - 2, Hero.HP);
        Assert.True(Panel<GamePanel>().skillButton2.interactable);

        int hpMax = Hero.HPMAX, atk = Hero.ATK;
        // The rescued NPC gives 15 currency, +5 HPMAX and +1 ATK.
        GroundItem npc = TileWith<RescueNPC>();
        Flip(npc);
        Click(npc);
        Assert.Equal("15", Text("NPCPanel/Gold"));
        Assert.Equal(15, Gold);
        Assert.Equal(hpMax + 5, Hero.HPMAX);
        Assert.Equal(atk + 1, Hero.ATK);
        Click("NPCPanel/OnClickExit");

        // With the owned heroes reset, reaching floor 5 marks the second hero in "ownedRole" as
        // unlocked.
        PlayerPrefs.DeleteKey("ownedRole");
        Panel<SelectPlayerPanel>().Init();
        while (Stage.Floor < 5)
        {
            Stage.GoNextFloor();
        }
        Assert.True(SaveHalper.LoadObj<DataArray<PlayerLevelData>>("ownedRole").ListInfo[1].Unlock);
        // Killing the boss shows the key and UpGradePanel. Choosing Left and deciding adds 1 ATK
        // and closes the panel.
        Click("ShowDesPanel/OnCLickExit");
        EnemyGrid boss = Panel<EnvironmentController>().boss;
        Flip(boss.groundItem);
        boss.enemy.TakeMagicDamage(999);
        Engine.Wait(0.5f);
        Assert.True(Shown("DoorKey"));
        Assert.True(Shown("UpGradePanel"));
        atk = Hero.ATK;
        Click("UpGradePanel/OnClickLeft");
        Click("UpGradePanel/OnClickDecide");
        Assert.Equal(atk + 1, Hero.ATK);
        Assert.False(Shown("UpGradePanel"));

        // Going on past floor 10 ends the run. After 4 s the end panel shows 7 diamonds, and the
        // saved total is 15 + 7, counting the NPC's 15.
        while (Stage.Floor < 10)
        {
            Stage.GoNextFloor();
        }
        Stage.GoNextFloor();
        Engine.Wait(4);
        Assert.Equal("7", Text("EndPanel/Diamond"));
        Assert.Equal(15 + 7, PlayerPrefs.GetInt("CoinSaveName"));
    }

    [Fact]
    public void Death_RevivesThroughAnAdOrForDiamonds_OrQuitsToTheEndPanel()
    {
        NewRun();
        // The first death shows RelivePanel. An ad revives the hero at 10 HP, and a second death
        // goes straight to EndPanel.
        Hero.TakeMagicDamage(999);
        Assert.True(Shown("RelivePanel"));
        Click("OnClickAds");
        Assert.False(Shown("RelivePanel"));
        Assert.Equal(10, Hero.HP);
        Hero.TakeMagicDamage(999);
        Assert.True(Shown("EndPanel"));

        NewRun();
        // Reviving with 30 currency spends all 30 and also restores 10 HP.
        Gold = 30;
        Hero.TakeMagicDamage(999);
        Click("OnClickGold");
        Assert.Equal(0, Gold);
        Assert.Equal(10, Hero.HP);

        NewRun();
        // Quitting from the revive panel shows EndPanel.
        Hero.TakeMagicDamage(999);
        Click("RelivePanel/OnClickQuit");
        Assert.True(Shown("EndPanel"));
        Assert.False(Shown("RelivePanel"));
    }

    [Fact]
    public void SystemPanel_KeepsTheVolume_SavesAndQuits_OrQuitsTheRun()
    {
        NewRun();
        Click("OnClickSystemButton");
        // The slider sets AudioListener.volume and the saved sound value to 0.25, then is set back
        // to 1 for later tests.
        Engine.Slide("Volume", 0.25f);
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(0.25f, SaveController.Instance.LoadSound());
        Engine.Slide("Volume", 1);

        // After save and load, quitting from the system panel returns to a start panel without
        // Load, so the save is gone.
        Click("OnClickSave");
        Assert.True(Shown("StartPanel/OnClickLoad"));
        Click("OnClickLoad", 1);
        Click("OnClickSystemButton");
        Click("SystemPanel/OnClickQuit");
        Assert.True(Shown("StartPanel"));
        Assert.False(Shown("StartPanel/OnClickLoad"));
    }

    [Fact]
    public void DiamondShop_TheStoreRefusesEveryPurchase()
    {
        NewRun();
        Click("OnClickShopButton");
        Assert.True(Shown("ShopPanel"));
        // The purchase shows RotateMask for about a second and adds no currency. Exit returns to
        // the game panel.
        Click("Buy200", 0.1f);
        Assert.True(Shown("RotateMask"));
        Engine.Wait(1);
        Assert.False(Shown("RotateMask"));
        Assert.Equal(0, Gold);
        Click("ShopPanel/OnClickExit");
        Assert.False(Shown("ShopPanel"));
        Assert.True(Shown("GamePanel"));
    }

    [Fact]
    public void Descriptions_ShowOnTheFirstMeetingOnly_AndOnALongPress()
    {
        NewRun();
        GroundItem tile = EmptyTile(GroundState.Black);
        // The first 2037 enemy revealed shows its description. A second one does not, but a long
        // press on its tile shows the description again.
        Stage.CreateEnemy(tile, 2037);
        Flip(tile);
        Assert.Equal(Loc("Enemy_StrongerGhost"), Text("ShowDesPanel/Text"));
        Click("ShowDesPanel/OnCLickExit");

        tile = EmptyTile(GroundState.Black);
        Stage.CreateEnemy(tile, 2037);
        Flip(tile);
        Assert.False(Shown("ShowDesPanel"));

        Engine.Hold(PathOf(tile));
        Assert.Equal(Loc("Enemy_StrongerGhost"), Text("ShowDesPanel/Text"));
    }
}
