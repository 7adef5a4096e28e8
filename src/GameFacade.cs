/*
 * Central scene object that owns the audio, stage, factory and UI managers and routes calls
 * between them and the current player. It keeps one live instance reachable through Instance and
 * ticks the player every frame. It also runs the life cycle of a run: starting a stage, restoring
 * and writing a saved run, death, revival and the end of the game. Most public methods forward to
 * a single manager, so other code reaches the managers only through this facade.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class GameFacade:MonoBehaviour
{
    
    FactoryManager factoryManager;
    UIManager uiManager;
    AudioManager audioManager;
    StageManager stageManager;
    public StageManager StageManager
    {
        get  { return stageManager; }
    }
    public Player player;
    /// <summary>
    /// Set by the first instance to wake; any later duplicate destroys its own GameObject.
    /// </summary>
    static GameFacade _instance;
    public static GameFacade Instance
    {
        get { return _instance; }
    }
    public Vector3 playerPoint
    {
        get { return uiManager.playerPoint.position; }
    }
    public Transform buffGird
    {
        get { return uiManager.buffGird; }
    }

    private void Awake()
    {
        // This runs before the duplicate check, so even an instance about to be destroyed applies
        // the saved volume, which is 1 when none was stored.
        AudioListener.volume = SaveController.Instance.LoadSound();
        if (_instance != null && _instance != this)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        _instance = this;
    }
    /// <summary>
    /// All four managers are constructed before any Start runs, so each manager's Start can reach
    /// the others through this facade. Start then runs in the order factory, UI, audio, stage.
    /// </summary>
    void Start()
    {
        audioManager = new AudioManager(this);
        stageManager = new StageManager(this);
        factoryManager = new FactoryManager(this);
        uiManager = new UIManager(this);
        factoryManager.Start();
        uiManager.Start();
        audioManager.Start();
        stageManager.Start();
    }

    private void Update()
    {
        // The player is a plain object with no Unity update of its own; it is ticked here, and is
        // null before a run starts and after EndGame.
        if (player != null)
        {
            player.Update();
        }
    }

    public void Dress(KnapsackItem item)
    {
        player.Dress(item);
    }

    public void Undress(KnapsackItem item)
    {
        player.Undress(item);
    }

    public void ShowPlayerAttr()
    {
        uiManager.ShowPlayerAttr();
    }

    #region Init

    /// <summary>
    /// Only IDs 1001, 1002 and 1003 create a new character; any other ID leaves player as it was.
    /// When needUp is set, the base attributes are raised to the level the UI manager reports for
    /// that ID before they are applied.
    /// </summary>
    void InitPlayer(int ID,bool needUp)
    {
        switch (ID)
        {
            case 1001:
                player = new Cat();
                break;
            case 1002:
                player = new Dog();
                break;
            case 1003:
                player = new Rabbit();
                break;
        }
        player.Facade = this;
        PlayerAttr curAttr = DataController.GetPlayerAttr(ID);
        if (needUp)
        {
            curAttr.LevelUp(GetLevel(ID));
        }
        player.Set(curAttr,true);
        uiManager.InitPlayer(player);

    }
    #endregion

    public void GetHeart()
    {
        player.GetHeart();
    }
    public void GetMeat(int num)
    {
        // Zero or negative amounts are raised to 1, so every call adds at least one meat.
        if(num <= 0)
        {
            num = 1;
        }
        player.MeatCount += num;
        // Random.Range with int bounds gives 1, 2 or 3, which picks one of three numbered sound
        // names.
        PlaySound("增加饱食度时"+Random.Range(1,4));
        uiManager.ShowMeatNum(player.MeatCount);
    }

    public void EatMeat()
    {
        if (player.MeatCount > 0)
        {
            player.MeatCount--;
            uiManager.ShowMeatNum(player.MeatCount);
        }
        else
        {
            // With no meat left, eating costs 6 magic damage instead.
            player.TakeMagicDamage(6);
        }
    }

    public void GameEnd(bool isDead)
    {
        player.CleanBuff(true);
        uiManager.ShowEndPane(stageManager.stageName,stageManager.Floor,player.eliteNum,player.bossNum,player.KillNum,isDead);
        uiManager.ClearKnapsack();
        // The saved run is deleted here, so a run that has ended cannot be resumed.
        SaveController.Instance.Clear();
    }
    public void ShowNPCPanel(StageData data)
    {
        uiManager.ShowNPCPanel(data);
    }
    public void ShowAppraisePanel()
    {
        uiManager.ShowAppraisePanel();
    }
    public void ExpAnim()
    {
        uiManager.ExpAnim();
    }
    public void ShowFace(Sprite sprite)
    {
        uiManager.ShowFace(sprite);
    }
    public void UnlockPlayer(int Index)
    {
        uiManager.UnlockPlayer(Index);
    }
    public int GetLevel(int ID)
    {
        return uiManager.GetLevel(ID);
    }
    public void GetExp()
    {
        uiManager.GetExp();
    }
    public void ShowRedMask()
    {
        uiManager.ShowRed();    
    }
    public void ShockAttrText(int index)
    {
        uiManager.ShockAttrText(index);
    }
    public void ShowShop()
    {
        uiManager.ShowShop();
    }
    public void ShowUpGradePanel()
    {
        uiManager.ShowPanel(UIPanelName.UpGradePanel);
    }
    public void ShowShopPanel()
    {
        uiManager.ShowPanel(UIPanelName.ShopPanel);
    }

    public void InitShopItem(bool isItem)
    {
        uiManager.InitShopItem(isItem);
    }

    public void StartSelectTarget(System.Action<GroundItem> callBack)
    {
        uiManager.StartSelectTarget(callBack);
    }
    public void UseItem(KnapsackItem item)
    {
        uiManager.UseItem(item);
    }

    public void ShowDesPanel(string key)
    {
        uiManager.ShowDesPanel(key);
    }

    public void ShowTriggerUI(TriggerItem item)
    {
        uiManager.ShowTriggerUI(item);
    }

    public void ShowTrapPanel(TrapName trapName,System.Action<bool> callBack)
    {
        uiManager.ShowTrapPanel(trapName, callBack);
    }

    public void ShowArrowPanel(System.Action<Direction> callBack, Vector3 pos)
    {
        uiManager.ShowArrowPanel(callBack, pos);
    }
    public void ShowBlackMask()
    {
        uiManager.ShowBlackMask();
    }

    public void ShowMessage(string msg, Vector3 pos, Color color)
    {
        factoryManager.ShowMessage(msg, pos, color);
    }

    public void ShowPlayerMessage(string msg, Color color)
    {
        factoryManager.ShowMessage(msg, uiManager.playerPoint.position, color);
    }

    /// <summary>
    /// Lets objects that are not MonoBehaviours run coroutines; FinishCoroutine needs the returned
    /// handle to stop one.
    /// </summary>
    public Coroutine PlayCoroutine(System.Collections.IEnumerator ie)
    {
        return StartCoroutine(ie);
    }

    public void FinishCoroutine(Coroutine c)
    {
        StopCoroutine(c);
    }

    public void Fire(GroundItem startItem,Direction dir)
    {
        StartCoroutine(DelayFire(startItem, dir));
    }

    System.Collections.IEnumerator DelayFire(GroundItem startItem, Direction dir)
    {
        // The stage's Fire step starts 0.2 seconds after the request.
        yield return new WaitForSeconds(0.2f);
        stageManager.Fire(startItem,dir);
    }

    public void OpenLineGround(GroundItem item,Direction dir)
    {
        stageManager.OpenLineGround(item, dir);
    }

    public EnemyController GetEnemyController()
    {
        return stageManager.EnemyController;
    }

    public int GetCurOpenBlockCount()
    {
        return stageManager.OpenBlockNum;
    }

    public void PlaySound(string soundName)
    {
        audioManager.GetPlay(soundName);
    }

    public void EnterStage(StageName stageName,int PlayerID)
    {
        InitPlayer(PlayerID,true);
        stageManager.EnterStage(stageName);
    }

    /// <summary>
    /// Requires a saved run, because Load returns null when none exists and the first access below
    /// would then throw. The player is built without level-up and then overwritten with the saved
    /// attributes, so saved stats replace the table values. The icon is looked up again by the
    /// saved name.
    /// </summary>
    public void LoadAndEnterStage()
    {
        SaveModel saveModel =  SaveController.Instance.Load();
        saveModel.attr.Icon = DataController.GetSprite(saveModel.attr.Name);
        InitPlayer(saveModel.attr.ID, false);
        player.Set(saveModel.attr, false);
        // Skill levels are restored only from index 2 on. The first two skills keep the levels a
        // new player starts with, although Save writes every index.
        for (int i = 2; i < player.skills.Length; i++)
        {
            player.skills[i].Level = saveModel.skillsLevel[i];
        }
        uiManager.InitPlayer(player);
        foreach (var item in saveModel.equips)
        {
            KnapsackItem newItem = DataController.GetItemByID(item.ID);
            newItem.Armor = item.Armor;
            uiManager.LoadEquip(newItem);
        }
        // Each saved stack becomes count separate items, each fetched fresh from the item table
        // and given its saved Armor. They are added one at a time through GetItem, and a count of
        // zero or less adds nothing.
        foreach (var item in saveModel.itemArray)
        {
            if (item.count == 0) continue;

            for (int i = 0; i < item.count; i++)
            {
                KnapsackItem newItem = DataController.GetItemByID(item.ID);
                newItem.Armor = item.Armor;
                GetItem(newItem);
            }
            
        }
        // The stage loads last, after the player, equipment and knapsack are in place.
        stageManager.LoadStage(saveModel.stageName,saveModel.Floor);
    }

    public void EndGame()
    {
        // Unlike GameEnd, this clears buffs and the knapsack without deleting the save or showing
        // the end panel. It also drops the player, so Update stops ticking it.
        Instance.player.CleanBuff(true);
        player = null;
        uiManager.ClearKnapsack();
    }

    /// <summary>
    /// Captures the floor, the stage, the player's source attributes, every skill level, each
    /// equipped item's ID and Armor, and the knapsack data from the UI manager. LoadAndEnterStage
    /// reads the same fields back.
    /// </summary>
    public void Save()
    {
        SaveModel saveModel = new SaveModel();
        saveModel.Floor = stageManager.Floor;
        saveModel.stageName = stageManager.stageName;
        saveModel.attr = player.GetSourceAttr();
        saveModel.skillsLevel = new int[player.skills.Length];
        for (int i = 0; i < player.skills.Length; i++)
        {
            saveModel.skillsLevel[i] = player.skills[i].Level;
        }
        saveModel.equips = new SaveItem[player.equipList.Count];
        for (int i = 0; i < player.equipList.Count; i++)
        {
            saveModel.equips[i].ID = player.equipList[i].ID;
            saveModel.equips[i].Armor = player.equipList[i].Armor;
        }
        saveModel.itemArray = uiManager.GetAllItemData();
        SaveController.Instance.Save(saveModel);
    }

    public void GetItem(KnapsackItem item)
    {
        uiManager.GetItem(item);
    }
    public void CreaterTriggerEnemy()
    {
        stageManager.CreatRandomEnemy(stageManager.GetTriggerGround());
    }

    public void BreakRandomEquip()
    {
        uiManager.BreakRandomEquip();
    }

    public void ShowKey()
    {
        stageManager.ShowKeyPlace();
    }

    public void KillAllEnemy()
    {
        stageManager.EnemyController.KillAllEnemy();
    }

    public GroundItem GetGroundByOrder(int index)
    {
        return stageManager.GetGroundByOrder(index);
    }
    public void BindFloorChange(System.Action<int> aciton)
    {
        // Adds to the stage manager's event, so calling this twice registers the handler twice.
        stageManager.OnFloorChange += aciton;
    }
    public void GetSimpleReward(GroundItem item)
    {
        stageManager.GetSimpleReward(item);    
    }

    public void CDSkill2()
    {
        uiManager.CDSkill2();
    }

    public void CDSkill1()
    {
        uiManager.CDSkill1();
    }
    public void ShakeGame()
    {
        stageManager.ShakeGame();
    }

    public void ShowRotateMask()
    {
        uiManager.ShowRotateMask();
    }
    public void HideRotateMask()
    {
        uiManager.HideRotateMask();
    }
    public void RelivePlayer()
    {
        player.CleanBuff(true);
        // The heal is 10 plus the absolute HP, so an HP of -4 asks RecoveryHP for 14. Relived is
        // set so that the next death ends the game.
        player.RecoveryHP(10 + Mathf.Abs(player.HP));
        player.Relived = true;
        HideRelivePanel();
    }

    /// <summary>
    /// The first death offers the revive panel; once Relived is true, a further death calls GameEnd
    /// with isDead true.
    /// </summary>
    public void PlayerDead()
    {
        if(player.Relived)
        {
            GameEnd(true);
        }
        else
        {
            uiManager.ShowRelivePanel();
        }
    }
    public void ShowRelivePanel()
    {
        uiManager.ShowRelivePanel();
    }
    public void HideRelivePanel()
    {
        uiManager.HideRelivePanel();
    }

    public GameObject GetAnim(AnimType type,Vector3 pos)
    {
       return factoryManager.GetAnim(type, pos);
    }
    public void GetBullet(BulletType type, Vector3 startPos,Vector3 targetPos,System.Action callBack)
    {
        factoryManager.GetBullet(type, startPos, targetPos,callBack);
    }

    public void GetBuffUI(IBuff  buff,Transform parent)
    {
        factoryManager.GetBuffUI(buff, parent);
    }

}
