/// <summary>
/// Shared enums; each member's int value follows its order, and some code relies on those values.
/// </summary>
public enum EnemyType
{
    Normal = 0,
    Elite,
    Boss
}

public enum GroundState
{
    Black,
    CanClick,
    EnemyNear,
    Open
}

public enum Direction
{
    /// <summary>
    /// None is 0 and Up to Right are 1 to 4, the numbers ArrowPanel's buttons send.
    /// </summary>
    None,
    Up,
    Down,
    Left,
    Right
}

public enum StageName
{
    Normal,
    Difficulty
}

public enum TrapName
{
    DetectGlass,
    MoneyJustice,
    WishingWell
}

public enum KnapsackItemType
{
    Equipm,
    UserItem
}

public enum EquipType
{
    WeaponSingleton,
    WeaponTwoHand,
    Helmet,
    Corselet
}

public enum KnapsackItemUIType
{
    shop,
    knapsack,
    equip
}

public enum ShopType
{
    Skill,
    Equip
}

public enum KeyMode
{
    Ground,
    Enemy
}

public enum LanguageType
{
    Chinese,
    English
}

public enum BulletType
{
    Arrow
}

public enum AnimType
{
    /// <summary>
    /// Each member names a three-frame template that Scene builds under Prefabs/Anim, so a new
    /// member gets a template automatically.
    /// </summary>
    ArrowDown,
    ArrowUp,
    Blood,
    Boom,
    Cure,
    DeadParticle,
    DestroyArrow,
    FireworksDisplay,
    GoldParticle,
    GuillotineAnim,
    Gun,
    HolyPressure,
    KeyLight,
    KnifeLight,
    NormalAttack,
    OpenGrid,
    Poison,
    Rage,
    Shield
}

public enum UIPanelName
{
    /// <summary>
    /// The members match the panel class names, which Scene uses as the panel objects' names.
    /// </summary>
    ArrowPanel,
    EndPanel,
    GamePanel,
    IntroductionPanel,
    KnapsackPanel,
    NPCPanel,
    RelivePanel,
    SelectPanel,
    SelectTargetPanel,
    ShopPanel,
    ShowDesPanel,
    StartPanel,
    SystemPanel,
    TrapSecletPanel,
    TriggerUIPanel,
    UpGradePanel
}
