/*
 * Declares the enumerations and the touch-callback delegate shared across the game. They cover
 * damage types and debuffs, trap kinds, touch event kinds, game modes, creature kinds, and UI
 * positions for activities, ads and logging. The rest are chapter modes, build channels,
 * achievement and confirmation categories, download results and spring kinds. Most enums number
 * from zero by default, and a few pin explicit values.
 */
using UnityEngine;

/// <summary>
/// 伤害类型
/// </summary>
public enum hurtEffectType
{
    Normal = 0, //普通
    Boom,       //爆炸
    Light,      //雷电
    Fire,       //火焰
    Forzen,     //冰冻
}

public enum DeBuff {
    Null = 0,
    Forzen,
    Firing,
    Arp,
}

public enum trapType
{
    groundTrap = 0,     //地刺
    elevlatorU,     //电梯上
    elevatorD,      //电梯下       
    door,       //门
}

public enum EnumTouchEventType
{
    OnClick,
    /// <summary>
    /// 开始拖曳，鼠标点击的时候回调
    /// </summary>
    OnDown,
    /// <summary>
    /// 结束拖曳，鼠标弹起的时候回调
    /// </summary>
    OnUp,
    /// <summary>
    /// 进入时回调
    /// </summary>
    OnEnter,
    /// <summary>
    /// 离开时回调
    /// </summary>
    OnExit,
}
/// <summary>
/// Handlers receive the listener GameObject, one argument object and a variable-length trailing
/// parameter array.
/// </summary>
public delegate void OnTouchEventHandle(GameObject _listener, object _args, params object[] _params);

public enum GameMode {
    Run,
    Attack,
    Fly,
}
public enum BiontType {
    Player,
    NormalEnemy,
    Boss,
}

public enum ShowTipsType {
    T_RoleUpLv,    
}
public enum ActivityUiPos
{
    slectRole = 1,
    wingUp,
    selectCapter,
}

public enum ADPos
{
    封面X = 1,
    选人界面X,
    宠物界面X,
    武器界面X,
    选关界面X,
    /// <summary>
    /// The positive entries run 1 to 5 in declaration order, while these three take -1, -2 and -3,
    /// so integer casts must expect both signs.
    /// </summary>
    选人界面=-1,
    武器界面 = -2,
    宠物界面 = -3,  
}
public enum LogUiPos
{
    start = 1,
    selectRole = 2,
    weaponUp,
    selectCapter,
    /// <summary>
    /// weaponUp and selectCapter take 3 and 4, so jumping to 6 leaves 5 unused, and 10 and 12 are
    /// skipped later too.
    /// </summary>
    gamePause = 6,
    dead=7,
    gamePanel=8,
    pet=9,
    shopPanel=11,
    WinPanel = 13,
}

//从关卡吧界面进入的不同模式
public enum ChapterMode {
    Main,
    AttackEndless,
}
public enum BuildType
{
    General = 0,
    QHO,    //360
    BaiDu,  //百度
    AnZhi,  //安智

}
public enum achieveType
{
    Coin = 0,
    Diamond,
    Player,
    Weapon,
    Pet,
    PetFood,
    Resurgence,
    Strength,
    VIP,
    Chip,
    JueXing,
    Skin,
    Wing,
    Chapter,
}

public enum IsDownload
{
    success = 0,
    fail,
    unDownload,
}
public enum secondSureType { 
    Gold = 0,
    Diamond,
    Shield,
    Strength,
    BigCharge,
}

public enum SpringType
{
    rope = 0,
    fixedSpring,
}
