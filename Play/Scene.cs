/*
 * Assembles the game's whole object tree in code at start-up. Build first makes the prefab
 * templates under an inactive root. It then fills an inactive Canvas with the data, audio and
 * purchase components, the board, the panels and the overlays, and switches the canvas on only at
 * the end, so every component starts with its fields already set. Node, Img, Txt and Btn name each
 * object, and Img also loads the Resources sprite of that same name, so a node's name is its art.
 * Each panel is a canvas child, and later siblings draw over earlier ones, so the build order sets
 * the layering.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// Builds in code what the game's Unity scene and prefabs held: the canvas with the facade, the
/// board, the enemy pool, the props, every panel with its Inspector fields and buttons, and the
/// prefabs under the inactive "Resources" root. Buttons are named after the method they call.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The names that the code passes to DataController.GetSprite as literals.
    /// </summary>
    static readonly string[] spriteNames = { "CatIdel", "CatTakeDamage", "DogIdel", "DogTakeDamage", "RabbitIdel",
        "RabbitTakeDamage", "DogSmell", "DoorKey", "利爪", "恢复", "忍耐", "嗅觉灵敏", "毁灭箭", "好人缘", "致命创伤", "九命猫",
        "战斗体魄", "游侠", "AggressiveBuff", "PoisonBuff", "FiringBuff", "DizzinessBuff", "SleepBuff", "CautionBuff",
        "BleedBuff", "CurseBuff", "KindnessBuff", "Spikeweed", "AcidLiquid", "Guillotine", "Miasma", "Hole", "SkyHole",
        "AlarmBell", "Ballista", "DetectGlass", "GunCar", "MoneyJustice", "WishingWell" };

    /// <summary>
    /// The steps run in a fixed order: templates first, then the canvas contents, then activation,
    /// and only after that is the ItemGrid hidden.
    /// </summary>
    public static void Build()
    {
        // This must match the name of the message template that BuildPrefabs creates under
        // Prefabs, or messages find no template.
        Engine.MessagePrefabName = "ShowMessageText";
        BuildPrefabs();
        new GameObject("Main Camera").AddComponent<Camera>();

        GameObject canvas = new GameObject("Canvas");
        // Components added to an inactive object get no Awake or OnEnable until it is activated,
        // so DataController and the panels wake only after every field below is wired.
        canvas.SetActive(false);
        canvas.AddComponent<GameFacade>();
        DataController data = canvas.AddComponent<DataController>();
        data.sprites = GetSprites();
        // The four category arrays are set empty rather than left null; only the general list is
        // filled.
        data.trapSprites = new Sprite[0];
        data.ItemSprites = new Sprite[0];
        data.skillSprites = new Sprite[0];
        data.enemySprites = new Sprite[0];
        canvas.AddComponent<AudioSource>();
        // Kept in a local so the shop's purchase buttons can send their callbacks to this one
        // instance.
        IAPManager iap = canvas.AddComponent<IAPManager>();

        BuildEnvironment(canvas.transform);
        // Made after the board and before every panel, so it lies above the board and under the
        // panels; being clear and no raycast target, it starts invisible and lets clicks pass.
        Image blackMask = Img("BlackMask", canvas.transform);
        blackMask.color = Color.clear;
        blackMask.raycastTarget = false;

        BuildStartPanel(canvas.transform);
        BuildSelectPanel(canvas.transform);
        BuildGamePanel(canvas.transform);
        BuildKnapsackPanel(canvas.transform);
        BuildShopPanel(canvas.transform, iap);
        BuildPopups(canvas.transform);

        // With RedMask, this is added after all the panels, so both draw over everything on the
        // canvas.
        Image rotate = Img("RotateMask", canvas.transform);
        rotate.gameObject.AddComponent<RotateSelf>().speed = 180;
        rotate.gameObject.SetActive(false);
        // Starts clear and ignores raycasts, so the overlay neither shows nor blocks input until
        // RedMask changes its colour.
        Image red = Img("RedMask", canvas.transform);
        red.color = Color.clear;
        red.raycastTarget = false;
        red.gameObject.AddComponent<RedMask>().image = red;

        // Activating the root wakes the whole tree at once, now that every cross-reference exists.
        canvas.SetActive(true);
        Engine.Wait(0.1f);
        // ItemGrid finds its Image in Start, then waits hidden for an elite's reward.
        canvas.GetComponentInChildren<ItemGrid>().gameObject.SetActive(false);
    }

    #region helpers

    /// <summary>
    /// SetParent keeps the world position by default, so the local position is zeroed afterwards to
    /// put the node on its parent's origin; an inactive node hides its whole subtree.
    /// </summary>
    static GameObject Node(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }

    static Image Img(string name, Transform parent, bool active = true)
    {
        Image image = Node(name, parent, active).AddComponent<Image>();
        // The node name is also the sprite's Resources path; Resources.Load gives null when no
        // sprite has that name, which leaves a blank Image.
        image.sprite = Resources.Load<Sprite>(name);
        return image;
    }

    static Text Txt(string name, Transform parent)
    {
        return Node(name, parent).AddComponent<Text>();
    }

    static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        // The Button sits on an Img node, so its art also comes from its name, and the Image takes
        // the clicks.
        Button button = Img(name, parent, active).gameObject.AddComponent<Button>();
        // A null onClick leaves the button with no listener at all.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>
    /// A panel that covers the screen has a background: it covers everything drawn before it.
    /// </summary>
    static T Panel<T>(Transform canvas, bool covers = true) where T : BasePanel
    {
        // Named after the type, so every panel's object name equals its UIPanelName member; it
        // starts inactive, so the panel stays hidden until shown.
        GameObject go = Node(typeof(T).Name, canvas, false);
        if (covers)
        {
            Cover(go);
        }
        else
        {
            // A panel without a background still gets a CanvasGroup, so every panel has one.
            go.AddComponent<CanvasGroup>();
        }
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Gives a panel, or a panel inside another, its background.
    /// </summary>
    static GameObject Cover(GameObject panel)
    {
        // Returns the same object so callers can chain AddComponent onto it.
        panel.AddComponent<CanvasGroup>();
        panel.AddComponent<Image>();
        return panel;
    }

    /// <summary>
    /// Gathers every name the code can pass to DataController.GetSprite: the literal list, each
    /// hero, enemy and item name from the JSON data, and eleven numbered frames per enemy.
    /// </summary>
    static Sprite[] GetSprites()
    {
        List<string> names = new List<string>(spriteNames);
        foreach (var item in ReadMessage.ReadJson<PlayerAttr>("Data/PlayerDataInfo"))
        {
            names.Add(item.Name);
        }
        foreach (var item in ReadMessage.ReadJson<EnemyAttr>("Data/EnemyDataInfo"))
        {
            names.Add(item.Name);
            // The idle frames that the enemies name, from Bat1 to OrcLeader11.
            for (int i = 1; i <= 11; i++)
            {
                names.Add(item.Name + i);
            }
        }
        foreach (var item in ReadMessage.ReadJson<KnapsackItem>("Data/KnapsackItemInfo"))
        {
            names.Add(item.Name);
        }
        List<Sprite> sprites = new List<Sprite>();
        // The set drops repeats, so a name listed twice loads once; the array follows the set's
        // order, not the list's.
        foreach (var name in new HashSet<string>(names))
        {
            sprites.Add(Resources.Load<Sprite>(name));
        }
        return sprites.ToArray();
    }

    static void BuildPrefabs()
    {
        GameObject root = new GameObject("Resources");
        // The inactive root keeps every template below it from running or drawing.
        root.SetActive(false);
        Transform prefabs = Node("Prefabs", root.transform).transform;
        Transform anim = Node("Anim", prefabs).transform;
        // Makes one template per AnimType member, named after it, with three frames; KnifeLight,
        // for example, gets KnifeLight_0 to KnifeLight_2, and only the first starts visible.
        foreach (AnimType type in Enum.GetValues(typeof(AnimType)))
        {
            GameObject go = Node(type.ToString(), anim);
            ImageAnim imageAnim = go.AddComponent<ImageAnim>();
            imageAnim.images = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                imageAnim.images[i] = Img(type + "_" + i, go.transform, i == 0);
                // Frames, bullets and messages are no raycast targets, so passing art never takes
                // a click meant for the board.
                imageAnim.images[i].raycastTarget = false;
            }
            // Both arrow directions get the ArrowDown component, fed the three frame objects.
            if (type == AnimType.ArrowUp || type == AnimType.ArrowDown)
            {
                go.AddComponent<ArrowDown>().array = Array.ConvertAll(imageAnim.images, image => image.gameObject);
            }
            if (type == AnimType.GuillotineAnim)
            {
                go.AddComponent<GuillotineAnim>();
            }
        }
        Image arrow = Img("Arrow", Node("Bullet", prefabs).transform);
        arrow.raycastTarget = false;
        arrow.gameObject.AddComponent<IBullet>();

        // The buff icon keeps its own Image and a Round label as its child.
        BuffUI buff = Img("Buff", prefabs).gameObject.AddComponent<BuffUI>();
        buff.image = buff.GetComponent<Image>();
        buff.roundText = Txt("Round", buff.transform);

        GameObject message = Node("ShowMessageText", prefabs);
        message.AddComponent<Text>().raycastTarget = false;
        message.AddComponent<Image>().raycastTarget = false;
        message.AddComponent<ShowMessageUI>().speed = 1;
    }
    #endregion

    #region board

    static void BuildEnvironment(Transform canvas)
    {
        EnvironmentController env = Node("Environment", canvas).AddComponent<EnvironmentController>();
        env.shakeStrong = 1;
        Transform board = Node("Board", env.transform).transform;
        // There are six rows of five tiles, with y as the outer loop, so tile (x, y) is child
        // y*5+x; SelectTargetPanel numbers its buttons the same way.
        for (int y = 0; y < 6; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                GameObject tile = Node("Ground_" + x + "_" + y, board);
                // Centres the grid on the board origin: x runs from -2 to 2 and y from -2.5 to
                // 2.5, so Ground_0_0 sits at (-2, -2.5) and Ground_4_5 at (2, 2.5).
                tile.transform.localPosition = new Vector3(x - 2, y - 2.5f, 0);
                tile.AddComponent<GroundItem>().maskSprite = new Sprite[] { Resources.Load<Sprite>("Mask1"), Resources.Load<Sprite>("Mask2") };
                Node("context", tile.transform);
                // Each tile stacks an empty context node and a Mask image, whose OverMask and Fade
                // overlays start hidden.
                Image mask = Img("Mask", tile.transform);
                Img("OverMask", mask.transform, false);
                Img("Fade", mask.transform, false);
            }
        }
        // Ten enemy grids wait under Pool; the boss grid is made apart, straight under the
        // environment.
        Transform pool = Node("Pool", env.transform).transform;
        for (int i = 0; i < 10; i++)
        {
            BuildEnemyGrid("Enemy" + i, pool);
        }
        env.boss = BuildEnemyGrid("Boss", env.transform);

        env.door = Node("Door", env.transform).AddComponent<Door>();
        // The door and key each get the controller back, since nothing else links them to it.
        env.door.env = env;
        Img("right", env.door.transform);
        Img("left", env.door.transform);
        env.key = Vessel<DoorKey>("DoorKey", env.transform);
        env.key.image = env.key.GetComponent<Image>();
        env.key.env = env;
        env.key.speed = 10;
        // These array sizes fix how many of each prop exist: two hearts, two meats and three
        // golds.
        env.hearts = new Heart[2];
        env.meats = new Meat[2];
        env.golds = new Gold[3];
        for (int i = 0; i < 2; i++)
        {
            env.hearts[i] = Vessel<Heart>("Heart" + i, env.transform);
            env.hearts[i].tween = env.hearts[i].gameObject.AddComponent<DOTweenAnimation>();
            env.meats[i] = Vessel<Meat>("Meat" + i, env.transform);
            env.meats[i].tween = env.meats[i].gameObject.AddComponent<DOTweenAnimation>();
            env.meats[i].image = env.meats[i].GetComponent<Image>();
            // Meats keep two sprites and their own Image, while hearts and golds get only a tween.
            env.meats[i].spriteArray = new Sprite[] { Resources.Load<Sprite>("Meat1"), Resources.Load<Sprite>("Meat2") };
        }
        for (int i = 0; i < 3; i++)
        {
            env.golds[i] = Vessel<Gold>("Gold" + i, env.transform);
            env.golds[i].tween = env.golds[i].gameObject.AddComponent<DOTweenAnimation>();
        }
        env.NPCs = new RescueNPC[] { Vessel<RescueNPC>("RescueNPC", env.transform) };
        env.traps = new TrapGrid[3];
        for (int i = 0; i < 3; i++)
        {
            env.traps[i] = Vessel<TrapGrid>("Trap" + i, env.transform);
        }
        env.trigger = Vessel<Trigger>("Trigger", env.transform);
        env.equipShop = Vessel<Shop>("EquipShop", env.transform);
        env.equipShop.type = ShopType.Equip;
        env.skillShop = Vessel<Shop>("SkillShop", env.transform);
        env.skillShop.type = ShopType.Skill;
        // ItemGrid is made active so that its Start runs when the canvas wakes; Build hides it
        // after that.
        Img("ItemGrid", env.transform).gameObject.AddComponent<ItemGrid>();
    }

    /// <summary>
    /// A prop that waits, hidden, until a floor puts it on a tile.
    /// </summary>
    static T Vessel<T>(string name, Transform parent) where T : IVessel
    {
        Image image = Img(name, parent, false);
        return image.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Builds one enemy slot: a Main image that EnemyAnim draws, attack and HP labels under named
    /// nodes (not stored on the grid), a buff holder, a hidden crown and the WhiteMat material.
    /// </summary>
    static EnemyGrid BuildEnemyGrid(string name, Transform parent)
    {
        GameObject go = Node(name, parent);
        EnemyGrid grid = go.AddComponent<EnemyGrid>();
        Image main = Img("Main", go.transform);
        grid.anim = main.gameObject.AddComponent<EnemyAnim>();
        grid.anim.image = main;
        grid.anim.frame = 10;
        Txt("Text", Node("attack", go.transform).transform);
        Txt("Text", Node("HP", go.transform).transform);
        grid.buffGrid = Node("buffGrid", go.transform).transform;
        grid.Crown = Img("Crown", go.transform, false).gameObject;
        grid.whiteMat = Resources.Load<Material>("WhiteMat");
        return grid;
    }
    #endregion

    #region panels

    static void BuildStartPanel(Transform canvas)
    {
        StartPanel panel = Panel<StartPanel>(canvas);
        // The start and load buttons hand their Images to the panel, together with the English and
        // Chinese version of each sprite.
        panel.start = Btn("OnClickStart", panel.transform, panel.OnClickStart).GetComponent<Image>();
        panel.load = Btn("OnClickLoad", panel.transform, panel.OnClickLoad).GetComponent<Image>();
        panel.startEn = Resources.Load<Sprite>("StartEn");
        panel.startCn = Resources.Load<Sprite>("StartCn");
        panel.loadEn = Resources.Load<Sprite>("LoadEn");
        panel.loadCn = Resources.Load<Sprite>("LoadCn");
        // The OK and Exit pair lives in a Confirm box that starts hidden.
        panel.bg = Node("Confirm", panel.transform, false);
        Btn("OnClickOK", panel.bg.transform, panel.OnClickOK);
        Btn("OnClickExit", panel.bg.transform, panel.OnClickExit);
    }

    static void BuildSelectPanel(Transform canvas)
    {
        SelectPanel panel = Panel<SelectPanel>(canvas);
        Transform tr = panel.transform;
        panel.banner = Img("Banner", tr).gameObject;
        panel.diamandText = Txt("Diamond", tr);
        Btn("OnClickSkillButton", tr, panel.OnClickSkillButton);
        Btn("OnClickLeardButton", tr, panel.OnClickLeardButton);
        // The passive list is a covered sub-node that starts hidden; its nine rows each hold a
        // description, a cost and an upgrade button.
        panel.PassivePanel = Cover(Node("PassivePanel", tr, false));
        panel.skillDesTexts = new Text[9];
        panel.expendText = new Text[9];
        panel.upButtons = new Button[9];
        for (int i = 0; i < 9; i++)
        {
            // A lambda captures the loop variable itself, not its value, so without this copy
            // every button would call OnClickUpgrade(9).
            int index = i;
            Transform row = Node("Passive" + i, panel.PassivePanel.transform).transform;
            panel.skillDesTexts[i] = Txt("Des", row);
            panel.expendText[i] = Txt("Expend", row);
            panel.upButtons[i] = Btn("OnClickUpgrade", row, () => panel.OnClickUpgrade(index));
        }
        Btn("OnClickHideSkillPanel", panel.PassivePanel.transform, panel.OnClickHideSkillPanel);

        // The sub-panels are plain covered nodes, not Panel<T>, so their names are not UIPanelName
        // members; a Show button on SelectPanel opens each one.
        SelectPlayerPanel player = Cover(Node("SelectPlayerPanel", tr, false)).AddComponent<SelectPlayerPanel>();
        panel.playerPanel = player;
        Btn("ShowSelectPlayerPanel", tr, player.Show);
        Transform ptr = player.transform;
        player.playerImage = Img("Player", ptr);
        player.playerSprites = new Sprite[] { Resources.Load<Sprite>("Cat"), Resources.Load<Sprite>("Dog"), Resources.Load<Sprite>("Rabbit") };
        player.NamText = Txt("Name", ptr);
        player.playerDesText = Txt("Des", ptr);
        player.levelText = Txt("Level", ptr);
        player.Level = Img("ExpBar", ptr);
        player.skill1Icon = Btn("OnClickSkill1", ptr, player.OnClickSkill1).GetComponent<Image>();
        player.skill2Icon = Btn("OnClickSkill2", ptr, player.OnClickSkill2).GetComponent<Image>();
        player.SkillDesGo = Node("SkillDes", ptr, false);
        player.SkillText = Txt("Text", player.SkillDesGo.transform);
        player.UnlockShowGo = Node("Unlocked", ptr);
        Transform stats = player.UnlockShowGo.transform;
        player.ATKText = Txt("ATK", stats);
        player.HPText = Txt("HP", stats);
        player.ArmorText = Txt("Armor", stats);
        player.DoageText = Txt("Dodge", stats);
        player.CritText = Txt("Crit", stats);
        Btn("OnClickDecideButton", stats, player.OnClickDecideButton);
        player.UnlockByFloorGo = Node("UnlockByFloor", ptr, false);
        Txt("Text", player.UnlockByFloorGo.transform).text = "5F";
        player.UnlockByBuyGo = Node("UnlockByBuy", ptr, false);
        // A click fires both the wait-panel listener and the IAPButton's purchase, and the
        // purchase result goes to the player panel.
        Button buy = Btn("BuyRabbit", player.UnlockByBuyGo.transform, player.ShowWaitPanel);
        player.buyText = Txt("Text", buy.transform);
        IAPButton iapButton = buy.gameObject.AddComponent<IAPButton>();
        iapButton.productId = "rabbit";
        iapButton.onPurchaseComplete.AddListener(player.OnPurchaseCompleteRabbit);
        iapButton.onPurchaseFailed.AddListener(player.OnPurchaseFailed);
        player.UpGo = Node("Upgrade", ptr);
        // GoldText is the label inside the gold button, not a separate node.
        player.GoldText = Txt("Text", Btn("OnClickGoldButton", player.UpGo.transform, player.OnClickGoldButton).transform);
        Btn("OnClickLookAds", player.UpGo.transform, player.OnClickLookAds);
        player.expText = Txt("Exp", ptr);
        player.leftButton = Btn("OnClickLeftButton", ptr, player.OnClickLeftButton).gameObject;
        player.rightButton = Btn("OnClickRightButton", ptr, player.OnClickRightButton).gameObject;
        Btn("OnClickBackButton", ptr, player.OnClickBackButton);

        SelectDifficulty sd = Cover(Node("SelectDifficulty", tr, false)).AddComponent<SelectDifficulty>();
        panel.sd = sd;
        // The difficulty panel and SelectPanel hold references to each other.
        sd.panel = panel;
        Btn("ShowSelectDifficulty", tr, sd.Show);
        // Each outline is a hidden child of its choice button, so it can mark the chosen side.
        sd.outlineLeft = Img("OutlineLeft", Btn("OnClickLeft", sd.transform, sd.OnClickLeft).transform, false).gameObject;
        sd.outlineRight = Img("OutlineRight", Btn("OnClickRight", sd.transform, sd.OnClickRight).transform, false).gameObject;
        sd.decideButton = Btn("OnClickDecide", sd.transform, sd.OnClickDecide);
        Btn("OnClickExit", sd.transform, sd.OnClickExit);
        // The panels inside are drawn over SelectPanel's own buttons.
        panel.PassivePanel.transform.SetAsLastSibling();
        player.transform.SetAsLastSibling();
        sd.transform.SetAsLastSibling();
    }

    static void BuildGamePanel(Transform canvas)
    {
        // GamePanel gets no background, so the board under it stays visible.
        GamePanel panel = Panel<GamePanel>(canvas, false);
        Transform tr = panel.transform;
        Transform bottom = Node("bottom", tr).transform;
        // The stat labels are nested under named nodes and not stored on the panel.
        Txt("ATKText", Node("ATK", bottom).transform);
        Txt("ArmorText", Node("Armor", bottom).transform);
        Txt("HPText", Node("HP", bottom).transform);
        Txt("Cirtext", Node("Cirt", bottom).transform);
        Txt("DodgeText", Node("Dodge", bottom).transform);
        panel.HeadImage = Img("Head", tr);
        panel.playerPoint = Node("PlayerPoint", tr).transform;
        // Four units below the origin, which is 1.5 below the board's lowest row at -2.5.
        panel.playerPoint.localPosition = new Vector3(0, -4, 0);
        panel.buffGrid = Node("BuffGrid", tr).transform;
        // Five meat icons sit in one row holder.
        panel.powerGoArray = new GameObject[5];
        Transform meats = Node("MeatIcons", tr).transform;
        for (int i = 0; i < 5; i++)
        {
            panel.powerGoArray[i] = Img("MeatIcon" + i, meats).gameObject;
        }
        panel.floorNumText = Txt("Floor", tr);
        panel.GoldNumText = Txt("Gold", tr);
        panel.GoldTrans = panel.GoldNumText.transform;
        panel.skillButton1 = Btn("OnClickSkill1", tr, panel.OnClickSkill1);
        panel.skill1 = panel.skillButton1.GetComponent<Image>();
        panel.skillButton2 = Btn("OnClickSkill2", tr, panel.OnClickSkill2);
        panel.skill2 = panel.skillButton2.GetComponent<Image>();
        Btn("OnClickKnapsackButton", tr, panel.OnClickKnapsackButton);
        Btn("OnClickSkillPanel", tr, panel.OnClickSkillPanel);
        panel.SystemButton = Btn("OnClickSystemButton", tr, panel.OnClickSystemButton).transform;
        panel.ShopButton = Btn("OnClickShopButton", tr, panel.OnClickShopButton).transform;

        // The skill panel is covered and hidden inside GamePanel, so it draws over the HUD when it
        // opens.
        SkillPanel skillPanel = Cover(Node("SkillPanel", tr, false)).AddComponent<SkillPanel>();
        panel.skillPanel = skillPanel;
        skillPanel.skillItemUIArray = new PlayerSkillItemUI[6];
        for (int i = 0; i < 6; i++)
        {
            // Each of the six slots gets a link back to the skill panel, plus its level label and
            // a hidden outline.
            PlayerSkillItemUI ui = Img("Skill" + i, skillPanel.transform).gameObject.AddComponent<PlayerSkillItemUI>();
            ui.panel = skillPanel;
            ui.levelText = Txt("Level", ui.transform);
            ui.outline = Img("Outline", ui.transform, false).gameObject;
            skillPanel.skillItemUIArray[i] = ui;
        }
        skillPanel.desText = Txt("Des", skillPanel.transform);
        // The upgrade button starts hidden, and its price label sits inside it.
        skillPanel.UpgradeButton = Btn("OnClickUpgrade", skillPanel.transform, skillPanel.OnClickUpgrade, false);
        skillPanel.goldText = Txt("Gold", skillPanel.UpgradeButton.transform);
        Btn("OnClickExit", skillPanel.transform, skillPanel.OnClickExit);
    }

    static void BuildKnapsackPanel(Transform canvas)
    {
        KnapsackPanel panel = Panel<KnapsackPanel>(canvas);
        Transform tr = panel.transform;
        // Eight bag cells, each with a count badge that starts hidden.
        panel.itemArray = new KnapsackGridItem[8];
        Transform items = Node("Items", tr).transform;
        for (int i = 0; i < 8; i++)
        {
            KnapsackGridItem grid = Grid<KnapsackGridItem>("Item" + i, items, panel);
            grid.textBg = Node("Count", grid.transform, false);
            grid.countText = Txt("Text", grid.textBg.transform);
            panel.itemArray[i] = grid;
        }

        // The equipment view and the shop view are hidden siblings inside one panel; the Exit
        // button hangs on the panel itself, so it serves both.
        panel.KnapackBg = Node("KnapackBg", tr, false);
        Transform bg = panel.KnapackBg.transform;
        panel.WeaponMain = Grid<EquipGridUI>("WeaponMain", bg, panel);
        panel.WeaponFu = Grid<EquipGridUI>("WeaponFu", bg, panel);
        panel.Helmet = Grid<EquipGridUI>("Helmet", bg, panel);
        panel.Corselet = Grid<EquipGridUI>("Corselet", bg, panel);
        panel.KnapackDesText = Txt("Des", bg);
        panel.dressButton = Btn("OnClickDressButton", bg, panel.OnClickDressButton, false);
        panel.discardButton = Btn("OnClickDiscardButton", bg, panel.OnClickDiscardButton, false);
        panel.UseButton = Btn("OnClickUseButton", bg, panel.OnClickUseButton, false);
        panel.SelectMianAndFu = Node("SelectMianAndFu", bg, false);
        // Main hand passes 0 and off hand passes 1 to the same handler.
        Btn("MainHand", panel.SelectMianAndFu.transform, () => panel.OnClickMianAndFu(0));
        Btn("OffHand", panel.SelectMianAndFu.transform, () => panel.OnClickMianAndFu(1));

        panel.ShopBg = Node("ShopBg", tr, false);
        bg = panel.ShopBg.transform;
        panel.shopGirds = new ShopItemGird[6];
        for (int i = 0; i < 6; i++)
        {
            panel.shopGirds[i] = Grid<ShopItemGird>("Shop" + i, bg, panel);
        }
        panel.ShopDesText = Txt("Des", bg);
        panel.PriceGo = Node("Price", bg, false);
        panel.PriceText = Txt("Text", panel.PriceGo.transform);
        panel.buyButton = Btn("OnClickBuyButton", bg, panel.OnClickBuyButton, false);
        panel.sellButton = Btn("OnClickSellButton", bg, panel.OnClickSellButton, false);
        Btn("OnClickExit", tr, panel.OnClickExit);
    }

    /// <summary>
    /// Shared setup for every cell type: the cell image, a hidden Icon for its content and a hidden
    /// outline, all linked back to the knapsack panel.
    /// </summary>
    static T Grid<T>(string name, Transform parent, KnapsackPanel panel) where T : IBaseGridUI
    {
        T grid = Img(name, parent).gameObject.AddComponent<T>();
        grid.panel = panel;
        grid.context = Img("Icon", grid.transform, false);
        grid.outline = Img("Outline", grid.transform, false).gameObject;
        return grid;
    }

    /// <summary>
    /// Each purchase button keeps its label text on the panel; both report to the one IAPManager.
    /// </summary>
    static void BuildShopPanel(Transform canvas, IAPManager iap)
    {
        ShopPanel panel = Panel<ShopPanel>(canvas);
        panel.GoldNumText = Txt("Diamond", panel.transform);
        panel.text1 = Txt("Text", Purchase("Buy200", panel.transform, "diamond200", iap, iap.OnPurchaseComplete1).transform);
        panel.text2 = Txt("Text", Purchase("Buy800", panel.transform, "diamond800", iap, iap.OnPurchaseComplete2).transform);
        Btn("OnClickExit", panel.transform, panel.OnClickExit);
    }

    static Button Purchase(string name, Transform parent, string productId, IAPManager iap, UnityAction<Product> onComplete)
    {
        // The Button opens the wait panel, while the IAPButton buys productId and sends success to
        // onComplete and failure to OnPurchaseFailed.
        Button button = Btn(name, parent, iap.ShowWaitPanel);
        IAPButton iapButton = button.gameObject.AddComponent<IAPButton>();
        iapButton.productId = productId;
        iapButton.onPurchaseComplete.AddListener(onComplete);
        iapButton.onPurchaseFailed.AddListener(iap.OnPurchaseFailed);
        return button;
    }

    /// <summary>
    /// Every popup is a covering panel made in turn, so when two are open the later-built one draws
    /// on top.
    /// </summary>
    static void BuildPopups(Transform canvas)
    {
        IntroductionPanel intro = Panel<IntroductionPanel>(canvas);
        intro.key = "Introduction";
        intro.charsPerSecond = 40;
        intro.des = Node("Des", intro.transform);
        intro.text = Txt("Text", intro.des.transform);
        intro.button = Btn("OnClickButton", intro.des.transform, intro.OnClickButton);
        // The continue button starts non-interactable; the three pages start hidden.
        intro.button.interactable = false;
        intro.f = Node("Page1", intro.transform, false);
        Btn("OnClickOne", intro.f.transform, intro.OnClickOne);
        intro.s = Node("Page2", intro.transform, false);
        Btn("OnClickTwo", intro.s.transform, intro.OnClickTwo);
        intro.th = Node("Page3", intro.transform, false);
        Btn("OnClickThree", intro.th.transform, intro.OnClickThree);

        UpGradePanel upGrade = Panel<UpGradePanel>(canvas);
        upGrade.outlineLeft = Img("OutlineLeft", Btn("OnClickLeft", upGrade.transform, upGrade.OnClickLeft).transform, false).gameObject;
        upGrade.outlineRight = Img("OutlineRight", Btn("OnClickRight", upGrade.transform, upGrade.OnClickRight).transform, false).gameObject;
        upGrade.decideButton = Btn("OnClickDecide", upGrade.transform, upGrade.OnClickDecide);

        SystemPanel system = Panel<SystemPanel>(canvas);
        system.slider = Node("Volume", system.transform).AddComponent<Slider>();
        // Moving the volume slider calls the system panel's OnChangeSlider.
        system.slider.onValueChanged.AddListener(system.OnChangeSlider);
        Btn("OnClickBack", system.transform, system.OnClickBack);
        Btn("OnClickSave", system.transform, system.OnClickSave);
        Btn("OnClickQuit", system.transform, system.OnClickQuit);
        Btn("OnClickLeaderBoard", system.transform, system.OnClickLeaderBoard);

        EndPanel end = Panel<EndPanel>(canvas);
        // Each NumberJump sits on the same object as its Text, which it looks up when counting.
        end.floorCountText = Txt("Floor", end.transform).gameObject.AddComponent<NumberJump>();
        end.bossCountText = Txt("Boss", end.transform).gameObject.AddComponent<NumberJump>();
        end.eliteCountText = Txt("Elite", end.transform).gameObject.AddComponent<NumberJump>();
        end.KillCountText = Txt("Kill", end.transform).gameObject.AddComponent<NumberJump>();
        end.diamondText = Txt("Diamond", end.transform).gameObject.AddComponent<NumberJump>();
        end.button = Btn("OnClickOK", end.transform, end.OnClickOK);

        RelivePanel relive = Panel<RelivePanel>(canvas);
        Btn("OnClickAds", relive.transform, relive.OnClickAds);
        Btn("OnClickGold", relive.transform, relive.OnClickGold);
        Btn("OnClickQuit", relive.transform, relive.OnClickQuit);

        NPCPanel npc = Panel<NPCPanel>(canvas);
        npc.gold = Txt("Gold", npc.transform);
        npc.HP = Txt("HP", npc.transform);
        npc.ATK = Txt("ATK", npc.transform);
        Btn("OnClickExit", npc.transform, npc.OnClickExit);

        ArrowPanel arrow = Panel<ArrowPanel>(canvas);
        arrow.arrow = Img("Arrow", arrow.transform).transform;
        string[] directions = { "Up", "Down", "Left", "Right" };
        for (int i = 0; i < 4; i++)
        {
            // Buttons pass 1 to 4, which are the values of Direction.Up to Direction.Right; None
            // (0) is never sent.
            int dir = i + 1;
            Btn(directions[i], arrow.transform, () => arrow.OnClick(dir));
        }
        Btn("OnClickExit", arrow.transform, arrow.OnClickExit);

        SelectTargetPanel target = Panel<SelectTargetPanel>(canvas);
        target.buttons = new Button[30];
        for (int i = 0; i < 30; i++)
        {
            // For example, i = 13 gives Target_3_2 and OnClick(13), the button over tile
            // Ground_3_2.
            int index = i;
            target.buttons[i] = Btn("Target_" + i % 5 + "_" + i / 5, target.transform, () => target.OnClick(index));
        }
        Btn("OnClickExit", target.transform, target.OnClickExit);

        ShowDesPanel des = Panel<ShowDesPanel>(canvas);
        des.text = Txt("Text", des.transform);
        Btn("OnCLickExit", des.transform, des.OnCLickExit);

        TrapSecletPanel trap = Panel<TrapSecletPanel>(canvas);
        trap.dialogText = Txt("Text", trap.transform);
        // Use passes true and GiveUp passes false to the same handler.
        trap.buttonUp = Btn("Use", trap.transform, () => trap.OnClickButton(true));
        trap.textUp = Txt("Text", trap.buttonUp.transform);
        trap.buttonDown = Btn("GiveUp", trap.transform, () => trap.OnClickButton(false));
        trap.textDown = Txt("Text", trap.buttonDown.transform);

        TriggerUIPanel trigger = Panel<TriggerUIPanel>(canvas);
        trigger.dialogText = Txt("Text", trigger.transform);
        // Left and Right are built with no listener.
        trigger.leftButton = Btn("Left", trigger.transform, null);
        trigger.leftText = Txt("Text", trigger.leftButton.transform);
        trigger.rightButton = Btn("Right", trigger.transform, null);
        trigger.rightText = Txt("Text", trigger.rightButton.transform);
        // Exit needs no panel method: it plays the sound and hides the panel itself.
        trigger.ExitButton = Btn("Exit", trigger.transform, () =>
        {
            trigger.ShowSound();
            trigger.gameObject.SetActive(false);
        });
    }
    #endregion
}
