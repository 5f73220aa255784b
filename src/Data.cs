/*
 * Keeps one scene-wide store of game state, reached through the static self reference, and moves
 * the persisted part of it in and out of PlayerPrefs. Awake creates the four player records, works
 * out the physics layer masks, can wipe PlayerPrefs according to the Build flags, and then calls
 * SetLoadData, which fills every save field and supplies first-run defaults. SetSaveData writes
 * the same fields back under the same keys, so a field added to one method must be added to the
 * other with an identical key. SetInitData resets the per-run counters before a run. The remaining
 * methods spend currencies, play audio, build analytics log records and look up buff and debuff
 * values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Other scripts read this component through Data.self, so the scene should hold only one instance.
/// If there were several, each Awake would overwrite self and the last one to run would win.
/// </summary>
public class Data : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. Any script that reads it before this component's Awake has run will get
    /// null.
    /// </summary>
    public static Data self;
    public AudioSource bgAS;
    public AudioSource effectAS;
    public AudioSource speakAS;
    /// <summary>
    /// Not serialized, so the inspector cannot set it. Awake fills it by looking up the scene
    /// object named ObjectPool.
    /// </summary>
    [NonSerialized]
    public Pool objectPool;
    public Pool uiPool;
    public UpdateGame updateGame;
    public Player[] players;
    public Pet[] pets;
    public GameObject GoldCoinObj;
    public GameObject bottleObj;

    public GameObject uiCritHurtNumObj;
    public GameObject uiHurtNumObj;
    public GameObject uiDebuffHurtNumObj;
    public AttackEndlessMgr attackEndlessMgr;
    public weaponPianQian[] PianQianWeapon;
    public BiontDebuffNum[] BiontDebuffNums;
    public HurtEffect[] HurtEffects;//受伤时屏幕出现的不同颜色不同大小的玻璃碎片技能伤害特效

    /// <summary>
    /// Layer indices are resolved by name in Awake. If a layer name does not exist, NameToLayer
    /// returns -1, and shifting 1 by that amount gives an unexpected mask.
    /// </summary>
    [NonSerialized]
    public int playerLayer;
    [NonSerialized]
    public int curPetI;
    [NonSerialized]
    public int enemyLayer;
    [NonSerialized]
    public int sceneLayer;
    /// <summary>
    /// These are bit masks built from the layer indices in Awake, with one bit per layer, for use
    /// in physics queries.
    /// </summary>
    [NonSerialized]
    public LayerMask playerBullentLayerMask;
    [NonSerialized]
    public LayerMask enemyLayerMask;
    [NonSerialized]
    public LayerMask sceneLayerMask;
    [NonSerialized]
    public LayerMask playerLayerMask;
    [NonSerialized]
    public LayerMask triggerLayerMask;

    [NonSerialized]
    public int curAttackModeEnemyNum = 0;                      //TokerRun 保存当前TokerRun 模式中的enemy数量
    [NonSerialized]
    public int curAttackModeBossEnemyNum = 0;                  //TokerRun 模式中Boss类型的biont
    [NonSerialized]
    public List<Biont> curAttackModeEnemyBionts = new List<Biont>();       //TokerRun 保存当前模式中需要生成的boss
    [NonSerialized]
    public int needShowBossNum = 0;                            //TokerRun 中显示预警的boss数
    [NonSerialized]
    public bool isGameWin;
    [NonSerialized]
    public bool isGameOver;
    [NonSerialized]
    public int curPlayerI;
    [NonSerialized]
    public bool isCurNew;
    [NonSerialized]
    public int curKillEnemyNum;
    [NonSerialized]
    public int curWaveI;
    [NonSerialized]
    public int curEnemyLevelI;
    [NonSerialized]
    public bool isBossChapter;
    [NonSerialized]
    public int curChapterI;
    public GameMode curGameMode;
    public ChapterMode curChapterMode;
    [NonSerialized]
    public int curComboNum;
    [NonSerialized]
    public int curMaxComboNum;
    [NonSerialized]
    public int curVipReviveNum;      //当前可以复活次数（VIP提供的加上宠物技能提供的）
    [NonSerialized]
    public int curCoinGetNum;        //本关获取金币数量
    [NonSerialized]
    public int curReviveNum;         //当前消耗消耗的复活次数
    [NonSerialized]
    public int curUseBeStrongNum;    //当前使用的无敌次数

    /// <summary>
    /// The save fields live in memory during play. They reach PlayerPrefs only when SetSaveData
    /// runs and are read back only by SetLoadData. The obscured types convert implicitly to and
    /// from int and bool, which is why they can be passed straight to SetInt.
    /// </summary>
    [NonSerialized]
    public ObscuredInt saveCoin;        //游戏币数
    [NonSerialized]
    public ObscuredInt saveDiamond; //游戏钻石数
    [NonSerialized]
    public ObscuredInt savePetI;        //装备的宠物I
    [NonSerialized]
    public ObscuredInt savePetFood;     //宠物口粮数量
    [NonSerialized]
    public ObscuredBool saveIsVip0 = false;    //是否是vip1
    [NonSerialized]
    public ObscuredBool saveIsVip1 = false;    //是否是vip1
    [NonSerialized]
    public ObscuredBool saveIsVip2 = false;    //是否是vip2
    [NonSerialized]
    public ObscuredBool saveIsVip3 = false;    //是否是vip3
    [NonSerialized]
    public ObscuredBool saveXiaoguoBag = false;    //是否已购买小果大礼包
    [NonSerialized]
    public ObscuredBool saveXiangchengBag = false;    //是否已购买香橙大礼包
    [NonSerialized]
    public ObscuredBool savePetBag = false;    //是否已购买宠物大礼包
    [NonSerialized]
    public ObscuredBool saveSuperbigBag = false;    //是否已购买超值大礼包
    [NonSerialized]
    public ObscuredBool saveWeaponBag = false;    //是否已购买武器大礼包
    [NonSerialized]
    public ObscuredBool saveIsFirstBuyWeapon = false;  //是否第一次购买精良以上武器
    [NonSerialized]
    public bool isVipReward = false;    //是否领取VIP奖励
    [NonSerialized]
    public ObscuredBool saveIsTeachWeaponSelect = false; //是否已经武器数值教学
    [NonSerialized]
    public ObscuredInt saveGameTeachI;      //教程环节
    [NonSerialized]
    public ObscuredBool saveIsTeachNormalAttack = false;  //普通攻击教学
    [NonSerialized]
    public ObscuredBool saveIsFirstDead = false;          //开始死亡教学
    [NonSerialized]
    public ObscuredBool saveIsTeachResurgence = false; //是否已经教学了教学复活
    [NonSerialized]
    public ObscuredBool saveIsFirstPassThreeCapter = false; //是否第一通关三关
    [NonSerialized]
    public ObscuredBool saveIsPlayerUp = false; //是否已经提升玩家未加血量
    [NonSerialized]
    public ObscuredBool saveIsWeaponUnlock = false; //是否已经武器解锁
    [NonSerialized]
    public ObscuredInt saveBeStrongNum;        //无敌次数（护盾数量）
    [NonSerialized]
    public ObscuredBool saveIsMusic = false; //是否关闭了音乐
    [NonSerialized]
    public ObscuredBool saveIsLeftHand = false; //是否是左手模式
    [NonSerialized]
    public ObscuredInt saveEquipPetI;        //装备宠物的I值
    [NonSerialized]
    public ObscuredInt saveUpdateVersion;        //临时用户数据当前更新的版本
    /// <summary>
    /// The four SavePlayer objects are created at the start of Awake, before SetLoadData indexes
    /// into them. The length of this array sets how many Player{p} key groups are saved and loaded.
    /// </summary>
    [NonSerialized]
    public SavePlayer[] _savePlayers = new SavePlayer[4];    //武器数据


    [NonSerialized]
    public ObscuredInt[] saveOrderWingDebs = new ObscuredInt[3];    //当前购买过的羽毛（1至3代，公共库）
    [NonSerialized]
    public ObscuredInt[] savePetLevels = new ObscuredInt[5];        //宠物等级(一人、二人、三人、羽翼、战术无人机)
    /// <summary>
    /// There are 30 entries, one star count per chapter. The array length also caps the result of
    /// GetMaxUnlockChapterI, and SetDeathLog indexes it with curChapterI.
    /// </summary>
    [NonSerialized]
    public ObscuredInt[] saveMissions = new ObscuredInt[30];        //保存获得星星数量
    [NonSerialized]
    public ObscuredBool[] saveIsSkills = new ObscuredBool[3];       //技能是否解锁
    [NonSerialized]
    public ObscuredInt saveLastPayDayOfYear;    //最后一次充值天数（一年中的第几天）
    [NonSerialized]
    public ObscuredInt saveDayPayRmbNum;    //今日充值人民币数量
    [NonSerialized]
    public ObscuredInt saveAllPayRmbNum;    //总充值人民币数量
    [NonSerialized]
    public ObscuredInt savePassChapterI;    //玩家当前通关的最大章节
    public int minNeedUpdateChapterI;    //玩家最少通关到这里才可以更新

    [NonSerialized]
    public ObscuredBool saveIsShowNewChapter;   //进入游戏界面后是否需要显示新章节按钮
    [NonSerialized]
    public ObscuredInt savePayNum;  //玩家充值的RMB数量
    [NonSerialized]
    public ObscuredInt saveStrength;    //体力值，进入游戏消耗，退出关卡返回体力值，一局战斗最后攻击结束用
    /// <summary>
    /// This holds a count of whole seconds as text, because SetLoadData defaults it to
    /// DateTime.Now.Ticks divided by 10,000,000, which is the number of ticks in one second.
    /// </summary>
    [NonSerialized]
    public ObscuredString saveStrengthAddTm;    //最后增加体力的时间
    /// <summary>
    /// There are nine flags and each is saved separately as StarReward{q}, using 1 for claimed.
    /// </summary>
    [NonSerialized]
    public ObscuredBool[] saveStarReward = new ObscuredBool[9];    //每一种星级的星星奖励是否已经被领取（三星4个五星3个七星2个）
    [NonSerialized]
    public ObscuredInt saveGotAwardDay;   //每日物品领取记录
    [NonSerialized]
    public ObscuredInt saveGotVipAwardDay;  //每日VIP领取记录
    /// <summary>
    /// The seven counters are indexed by casting a Temp_SP member to int, so this array and the
    /// enum must stay the same length.
    /// </summary>
    [NonSerialized]
    public ObscuredInt[] saveSuiPian = new ObscuredInt[7];    //碎片数量
    public int willUpdateVersion;    //当前的版本号
    [TextArea]
    public string UpdateAddress; //更新地址
    public AudioClip springAC;
    [NonSerialized]
    public ObscuredBool saveShowNewSpTip;    //是否有新的武器碎片获得
    [NonSerialized]
    public ObscuredInt saveGotAwardNum;    //领取奖励的次数
    [NonSerialized]
    public ObscuredBool saveFirstShowVip;    //是否第一次刷新，开始时间
    [NonSerialized]
    public ObscuredBool saveBuyCzLib;    //是否购买过充值礼包
    [NonSerialized]
    public ObscuredBool saveBuyThLib;    //是否购买过体验礼包
    [NonSerialized]
    public ObscuredBool saveYiMao;    //是否购买过充值日优惠
    [NonSerialized]
    public ObscuredInt bottleNum;    //药水数量.

    public Build build;

    public BuildType buildType;
    /// <summary>
    /// Order matters here. The records must exist before loading, the wipe must happen before
    /// loading so that defaults apply, and the debug overrides and tutorial fix-ups must run after
    /// loading so the saved values do not overwrite them.
    /// </summary>
    void Awake()
    {
        // SavePlayer instances start with four null weapon slots. SetLoadData fills those slots
        // lazily, and SetSaveData depends on that having happened.
        for (int i = 0; i < _savePlayers.Length; i++)
        {
            _savePlayers[i] = new SavePlayer();
        }
        self = this;//初始化静态游戏数据

        // This throws if there is no scene object named ObjectPool or if it has no Pool component,
        // so that object must exist when Awake runs.
        objectPool = GameObject.Find("ObjectPool").GetComponent<Pool>();
        playerLayer = LayerMask.NameToLayer("Player");
        enemyLayer = LayerMask.NameToLayer("Enemy");
        sceneLayer = LayerMask.NameToLayer("Scene");
        // Each layer contributes one bit. For example, if Enemy were layer 9 and Scene were layer
        // 10, the mask would be 512 + 1024 = 1536. Adding the two values works only because they
        // are different bits.
        playerBullentLayerMask = (1 << enemyLayer) + (1 << sceneLayer);
        sceneLayerMask = (1 << sceneLayer);
        enemyLayerMask = (1 << enemyLayer);
        playerLayerMask = (1 << playerLayer);
        triggerLayerMask = (1 << LayerMask.NameToLayer("Trigger"));

        // DeleteAll removes every key in PlayerPrefs, not only the ones this class writes. The
        // SetLoadData call that follows then returns all of its default values.
        if (build.isClearData)
        {
            PlayerPrefs.DeleteAll();
            print("存档已删除");
        }

        // From here on, every save field reflects PlayerPrefs or a default.
        SetLoadData();

        // These overrides change memory only. They become persistent the next time SetSaveData is
        // called.
        if (build.isAllChapterPass)
        {
            saveIsTeachWeaponSelect = true;
            saveIsFirstDead = true;
            savePassChapterI = 29;
        }
        // Once at least one chapter has been passed, the tutorial step is forced to 2, normal
        // attack counts as taught, and every skill is unlocked. This is re-applied on every
        // launch, whatever was stored.
        if (savePassChapterI >= 1)
        {
            saveGameTeachI = 2;
            saveIsTeachNormalAttack = true;
            for (int p = 0; p < saveIsSkills.Length; p++)
            {
                saveIsSkills[p] = true;
            }

        }
    }


    /// <summary>
    /// 保存数据
    /// </summary>
    public void SetSaveData()
    {
        // Keys are built by concatenating strings. For example, player 1 and weapon slot 2 give
        // "Player1SaveWeaponI2Level". SetLoadData builds the same strings, so any rename must be
        // made in both methods. Every weapon slot is assumed to be non-null here.
        for (int p = 0; p < _savePlayers.Length; p++)
        {
            PlayerPrefs.SetInt("Player" + p + "Level", _savePlayers[p].level);

            for (int j = 0; j < _savePlayers[p].saveWeapons.Length; j++)
            {
                PlayerPrefs.SetInt("Player" + p + "SaveWeaponI" + j + "Level", _savePlayers[p].saveWeapons[j].weaponLevel);
                PlayerPrefs.SetInt("Player" + p + "SaveWeaponI" + j + "StageI", _savePlayers[p].saveWeapons[j].weaponStageI);
                PlayerPrefs.SetInt("Player" + p + "SaveWeaponI" + j + "IsHave", _savePlayers[p].saveWeapons[j].isHave ? 1 : 0);
                PlayerPrefs.SetInt("Player" + p + "SaveWeaponI" + j + "isTempUse", _savePlayers[p].saveWeapons[j].isTempUse ? 1 : 0);
            }

            PlayerPrefs.SetInt("Player" + p + "IsBuySkin", _savePlayers[p].isBuySkin ? 1 : 0);
            PlayerPrefs.SetInt("Player" + p + "IsHaveWing", _savePlayers[p].isHaveWing ? 1 : 0);
            PlayerPrefs.SetInt("Player" + p + "WeaponI", _savePlayers[p].weaponI);
        }

        // Booleans are stored as 1 or 0 throughout this method, and SetLoadData treats only the
        // value 1 as true.
        PlayerPrefs.SetInt("Coin", saveCoin);
        PlayerPrefs.SetInt("Diamond", saveDiamond);

        for (int k = 0; k < savePetLevels.Length; k++)
        {
            PlayerPrefs.SetInt("PetLevels" + k, savePetLevels[k]);
        }

        PlayerPrefs.SetInt("IsVip0", saveIsVip0 ? 1 : 0);
        PlayerPrefs.SetInt("IsVip1", saveIsVip1 ? 1 : 0);
        PlayerPrefs.SetInt("IsVip2", saveIsVip2 ? 1 : 0);
        PlayerPrefs.SetInt("IsVip3", saveIsVip3 ? 1 : 0);
        PlayerPrefs.SetInt("saveXiaoguoBag", saveXiaoguoBag ? 1 : 0);
        PlayerPrefs.SetInt("saveXiangchengBag", saveXiangchengBag ? 1 : 0);
        PlayerPrefs.SetInt("savePetBag", savePetBag ? 1 : 0);
        PlayerPrefs.SetInt("saveSuperbigBag", saveSuperbigBag ? 1 : 0);
        PlayerPrefs.SetInt("saveWeaponBag", saveWeaponBag ? 1 : 0);
        PlayerPrefs.SetInt("saveIsFirstBuyWeapon", saveIsFirstBuyWeapon ? 1 : 0);

        for (int m = 0; m < saveMissions.Length; m++)
        {
            PlayerPrefs.SetInt("Missions" + m, saveMissions[m]);
        }

        PlayerPrefs.SetInt("GameTeachI", saveGameTeachI);
        PlayerPrefs.SetInt("saveIsTeachNormalAttack", saveIsTeachNormalAttack ? 1 : 0);
        PlayerPrefs.SetInt("saveIsFirstDead", saveIsFirstDead ? 1 : 0);
        PlayerPrefs.SetInt("saveIsTeachResurgence", saveIsTeachResurgence ? 1 : 0);
        PlayerPrefs.SetInt("saveIsFirstPassThreeCapter", saveIsFirstPassThreeCapter ? 1 : 0);
        PlayerPrefs.SetInt("saveIsPlayerUp", saveIsPlayerUp ? 1 : 0);
        PlayerPrefs.SetInt("saveIsWeaponUnlock", saveIsWeaponUnlock ? 1 : 0);
        // The shield count is saved under the key ShieldNum, not under the field's own name.
        // SetLoadData reads the same key.
        PlayerPrefs.SetInt("ShieldNum", saveBeStrongNum);
        PlayerPrefs.SetInt("IsMusic", saveIsMusic ? 1 : 0);
        PlayerPrefs.SetInt("IsLeftHand", saveIsLeftHand ? 1 : 0);
        PlayerPrefs.SetInt("EquipPetI", saveEquipPetI);
        PlayerPrefs.SetInt("saveIsTeachWeaponSelect", saveIsTeachWeaponSelect ? 1 : 0);

        for (int l = 0; l < saveIsSkills.Length; l++)
        {
            PlayerPrefs.SetInt("IsSkill" + l, saveIsSkills[l] ? 1 : 0);
        }
        PlayerPrefs.SetInt("UpdateVersion", saveUpdateVersion);
        PlayerPrefs.SetInt("LastPayDayOfYear", saveLastPayDayOfYear);
        PlayerPrefs.SetInt("DayPayRmbNum", saveDayPayRmbNum);
        PlayerPrefs.SetInt("AllPayRmbNum", saveAllPayRmbNum);
        PlayerPrefs.SetInt("PassChapterI", savePassChapterI);
        PlayerPrefs.SetInt("PetI", savePetI);
        PlayerPrefs.SetInt("PetFood", savePetFood);
        for (int l = 0; l < saveOrderWingDebs.Length; l++)
        {
            PlayerPrefs.SetInt("OrderWingDeb" + l, saveOrderWingDebs[l]);
        }

        PlayerPrefs.SetInt("IsShowNewChapter", saveIsShowNewChapter ? 1 : 0);
        PlayerPrefs.SetInt("PayNum", savePayNum);
        PlayerPrefs.SetInt("saveStrength", saveStrength);
        // This is the only value written with SetString, because saveStrengthAddTm holds seconds
        // as text.
        PlayerPrefs.SetString("saveStrengthAddTm", saveStrengthAddTm);
        PlayerPrefs.SetInt("saveGotAwardDay", saveGotAwardDay);
        PlayerPrefs.SetInt("saveGotAwardNum", saveGotAwardNum);
        PlayerPrefs.SetInt("saveGotVipAwardDay", saveGotVipAwardDay);
        for (int q = 0; q < saveSuiPian.Length; q++)
        {
            PlayerPrefs.SetInt("SuiPian" + q, saveSuiPian[q]);
        }
        for (int q = 0; q < saveStarReward.Length; q++)
        {
            PlayerPrefs.SetInt("StarReward" + q, saveStarReward[q] ? 1 : 0);
        }
        PlayerPrefs.SetInt("saveFirstShowVip", saveFirstShowVip ? 1 : 0);
        PlayerPrefs.SetInt("saveShowNewSpTip", saveShowNewSpTip ? 1 : 0);
        PlayerPrefs.SetInt("saveBuyCzLib", saveBuyCzLib ? 1 : 0);
        PlayerPrefs.SetInt("saveBuyThLib", saveBuyThLib ? 1 : 0);
        PlayerPrefs.SetInt("saveYiMao", saveYiMao ? 1 : 0);
        PlayerPrefs.SetInt("bottleNum", bottleNum);
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    public void SetLoadData()
    {
        // This mirrors the per-player block in SetSaveData key for key. A key that has never been
        // written returns the default given here, or 0 when no default is given.
        for (int p = 0; p < _savePlayers.Length; p++)
        {
            _savePlayers[p].level = PlayerPrefs.GetInt("Player" + p + "Level");
            for (int i = 0; i < _savePlayers[p].saveWeapons.Length; i++)
            {
                // The slots of a new SavePlayer are null. They are created here on the first load
                // and reused on later calls.
                if (_savePlayers[p].saveWeapons[i] == null)
                {
                    _savePlayers[p].saveWeapons[i] = new WeaponProperty();
                }
                // Weapon level defaults to 1. Stage, ownership and trial flags default to 0, which
                // reads as false.
                _savePlayers[p].saveWeapons[i].weaponLevel = PlayerPrefs.GetInt("Player" + p + "SaveWeaponI" + i + "Level", 1);
                _savePlayers[p].saveWeapons[i].weaponStageI = PlayerPrefs.GetInt("Player" + p + "SaveWeaponI" + i + "StageI");
                _savePlayers[p].saveWeapons[i].isHave =  PlayerPrefs.GetInt("Player" + p + "SaveWeaponI" + i + "IsHave")==1;
                _savePlayers[p].saveWeapons[i].isTempUse = PlayerPrefs.GetInt("Player" + p + "SaveWeaponI" + i + "isTempUse") == 1;
            }

            _savePlayers[p].weaponI = PlayerPrefs.GetInt("Player" + p + "WeaponI");
            _savePlayers[p].isBuySkin = PlayerPrefs.GetInt("Player" + p + "IsBuySkin") == 1;
            _savePlayers[p].isHaveWing = PlayerPrefs.GetInt("Player" + p + "IsHaveWing") == 1;
        }

        // Only the first player gets a minimum level of 1 on first run. The other three stay at 0
        // until they are saved with another value.
        if (_savePlayers[0].level == 0)
        {
            _savePlayers[0].level = 1;
        }

        // These are the first-run starting amounts, applied when the key is absent: 1000 coins, 20
        // diamonds and, further down, 20 strength.
        saveCoin = PlayerPrefs.GetInt("Coin", 1000);
        saveDiamond = PlayerPrefs.GetInt("Diamond", 20);
        for (int k = 0; k < savePetLevels.Length; k++)
        {
            savePetLevels[k] = PlayerPrefs.GetInt("PetLevels" + k);
        }

        saveIsVip0 = PlayerPrefs.GetInt("IsVip0") == 1;
        saveIsVip1 = PlayerPrefs.GetInt("IsVip1") == 1;
        saveIsVip2 = PlayerPrefs.GetInt("IsVip2") == 1;
        saveIsVip3 = PlayerPrefs.GetInt("IsVip3") == 1;
        saveXiaoguoBag = PlayerPrefs.GetInt("saveXiaoguoBag") == 1;
        saveXiangchengBag = PlayerPrefs.GetInt("saveXiangchengBag") == 1;
        savePetBag = PlayerPrefs.GetInt("savePetBag") == 1;
        saveSuperbigBag = PlayerPrefs.GetInt("saveSuperbigBag") == 1;
        saveWeaponBag = PlayerPrefs.GetInt("saveWeaponBag") == 1;
        saveIsFirstBuyWeapon = PlayerPrefs.GetInt("saveIsFirstBuyWeapon") == 1;

        saveIsTeachWeaponSelect = PlayerPrefs.GetInt("saveIsTeachWeaponSelect", 0) == 1;

        for (int m = 0; m < saveMissions.Length; m++)
        {
            saveMissions[m] = PlayerPrefs.GetInt("Missions" + m);
        }
        // A value of -1 marks tutorial progress that has not started yet. Awake later raises it to
        // 2 once a chapter has been passed.
        saveGameTeachI = PlayerPrefs.GetInt("GameTeachI", -1);
        // With a default of -1, these flags read false on first run, because only a stored 1
        // counts as true.
        saveIsTeachNormalAttack = PlayerPrefs.GetInt("saveIsTeachNormalAttack", -1) == 1;
        saveIsFirstDead = PlayerPrefs.GetInt("saveIsFirstDead", -1) == 1;
        saveIsTeachResurgence = PlayerPrefs.GetInt("saveIsTeachResurgence", -1) == 1;
        saveIsFirstPassThreeCapter = PlayerPrefs.GetInt("saveIsFirstPassThreeCapter", -1) == 1;
        saveIsPlayerUp = PlayerPrefs.GetInt("saveIsPlayerUp", -1) == 1;
        saveIsWeaponUnlock = PlayerPrefs.GetInt("saveIsWeaponUnlock", -1) == 1;
        saveBeStrongNum = PlayerPrefs.GetInt("ShieldNum");
        // This is the only flag that defaults to true. A missing IsMusic key gives 1.
        saveIsMusic = PlayerPrefs.GetInt("IsMusic", 1) == 1;
        saveIsLeftHand = PlayerPrefs.GetInt("IsLeftHand") == 1;
        saveEquipPetI = PlayerPrefs.GetInt("EquipPetI", -1);
        for (int k = 0; k < saveIsSkills.Length; k++)
        {
            saveIsSkills[k] = PlayerPrefs.GetInt("IsSkill" + k) == 1;
        }
        // Skill 0 is always unlocked after loading, whatever its stored value was.
        saveIsSkills[0] = true;
        saveUpdateVersion = PlayerPrefs.GetInt("UpdateVersion");
        saveLastPayDayOfYear = PlayerPrefs.GetInt("LastPayDayOfYear");
        saveDayPayRmbNum = PlayerPrefs.GetInt("DayPayRmbNum");
        saveAllPayRmbNum = PlayerPrefs.GetInt("AllPayRmbNum");
        // A value of -1 means no chapter has been passed yet. GetMaxUnlockChapterI turns -1 into
        // 0, so the first chapter is open. PetI also defaults to -1, meaning no pet, and
        // SetInitData and SetDeathLog check for that.
        savePassChapterI = PlayerPrefs.GetInt("PassChapterI", -1);
        savePetI = PlayerPrefs.GetInt("PetI", -1);
        savePetFood = PlayerPrefs.GetInt("PetFood");
        for (int k = 0; k < saveOrderWingDebs.Length; k++)
        {
            saveOrderWingDebs[k] = PlayerPrefs.GetInt("OrderWingDeb" + k);
        }

        saveIsShowNewChapter = PlayerPrefs.GetInt("IsShowNewChapter") == 1;
        savePayNum = PlayerPrefs.GetInt("PayNum");
        saveStrength = PlayerPrefs.GetInt("saveStrength", 20);
        // On first run, the timestamp of the last strength top-up becomes the current time in
        // whole seconds since the DateTime epoch.
        saveStrengthAddTm = PlayerPrefs.GetString("saveStrengthAddTm", (System.DateTime.Now.Ticks / 10000000).ToString());
        // When these keys are absent they default to today's day of the year, so on first run the
        // daily records start at today.
        saveGotAwardDay = PlayerPrefs.GetInt("saveGotAwardDay", System.DateTime.Now.DayOfYear);
        saveGotAwardNum = PlayerPrefs.GetInt("saveGotAwardNum");
        saveGotVipAwardDay = PlayerPrefs.GetInt("saveGotVipAwardDay", System.DateTime.Now.DayOfYear);
        for (int q = 0; q < saveSuiPian.Length; q++)
        {
            saveSuiPian[q] = PlayerPrefs.GetInt("SuiPian" + q);
        }

        // The BL fragment counter is raised to 1 whenever it loads as 0. This happens on every
        // load, not only on the first.
        if (saveSuiPian[(int)Temp_SP.BL] == 0)
        {
            saveSuiPian[(int)Temp_SP.BL] = 1;
        }

        for (int q = 0; q < saveStarReward.Length; q++)
        {
            saveStarReward[q] = PlayerPrefs.GetInt("StarReward" + q) == 1;
        }
        saveFirstShowVip = PlayerPrefs.GetInt("saveFirstShowVip") == 1;

        saveShowNewSpTip = PlayerPrefs.GetInt("saveShowNewSpTip") == 1;
        saveBuyCzLib = PlayerPrefs.GetInt("saveBuyCzLib") == 1;
        saveBuyThLib = PlayerPrefs.GetInt("saveBuyThLib") == 1;
        saveYiMao = PlayerPrefs.GetInt("saveYiMao") == 1;
        bottleNum = PlayerPrefs.GetInt("bottleNum",0);

    }

    /// <summary>
    /// 设置临时数据
    /// </summary>
    public void SetInitData()
    {
        // This resets the per-run counters and clears the boss list. It then recomputes the
        // revives available for the run from VIP status and the equipped pet.
        isGameOver = false;
        isGameWin = false;
        curAttackModeEnemyBionts.Clear();
        curAttackModeEnemyNum = 0;
        curAttackModeBossEnemyNum = 0;
        curMaxComboNum = 0;
        curComboNum = 0;
        curKillEnemyNum = 0;
        curWaveI = 0;
        curCoinGetNum = 0;
        curReviveNum = 0;
        curUseBeStrongNum = 0;
        curVipReviveNum = 0;
        // VIP2 or VIP3 gives exactly one revive. Having both does not give two.
        if(saveIsVip2 || saveIsVip3)
        {
            curVipReviveNum++;
        }
        // The check savePetI >= 0 short-circuits, so pets is never indexed with -1 when no pet is
        // equipped. The pet's revive bonus is truncated to an int. For example, with a base of 1,
        // an increase of 0.5 per level and pet level 3, the bonus is 2.5, which becomes 2, for a
        // total of 3 with VIP.
        if (savePetI >= 0 && pets[savePetI].passiveSkill.type == Pet.PassiveSkill.Type.Revive)
        {
            curVipReviveNum += (int)(pets[savePetI].passiveSkill.baseNum + pets[savePetI].passiveSkill.addNumWithLevel * savePetLevels[Data.self.savePetI]);
        }
    }


    /// <summary>
    /// 设置音效
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetPlayEffectAC(AudioClip audioClip)
    {
        // PlayOneShot lets clips overlap on the effect source without replacing its assigned clip.
        effectAS.PlayOneShot(audioClip);
    }

    public void SetPlayEffectAC(AudioClip audioClip, float volume)
    {
        effectAS.PlayOneShot(audioClip, volume);
    }

    /// <summary>
    /// 设置摇人AudioSource
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetPlaySpeakAC(AudioClip audioClip)
    {
        // Assigning a clip and calling Play cuts off whatever the speak source was playing. This
        // differs from the one-shot effect methods.
        speakAS.clip = audioClip;
        speakAS.Play();
    }

    /// <summary>
    /// 设置背景AudioSource
    /// </summary>
    /// <param name="audioClip"></param>
    public void SetPlayBgAC(AudioClip audioClip)
    {
        bgAS.clip = audioClip;
        bgAS.Play();
    }

    /// <summary>
    /// This starts or stops the background source's current clip. After Stop, Play starts the clip
    /// again from the beginning.
    /// </summary>
    public void SetPlayBgAC(bool isPlay)
    {
        if (isPlay)
        {
            bgAS.Play();
        }
        else
        {
            bgAS.Stop();
        }
    }



    public void SetBgAudioVolume(float volume)
    {
        bgAS.volume = volume;
    }

    public void SetSpeakAudioVolume(float volume)
    {
        speakAS.volume = volume;
    }

    /// <summary>
    /// 设置音效的音量
    /// </summary>
    /// <param name="volume"></param>
    public void SetEffectAudioVolume(float volume)
    {
        effectAS.volume = volume;
    }

    /// <summary>
    /// 设置金币的使用
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool SetUseCoin(int num)
    {
        // Coins are deducted only when the balance covers the amount. On false, saveCoin is left
        // unchanged.
        if (saveCoin >= num)
        {
            saveCoin -= num;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 设置钻石的使用
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool SetUseDiamond(int num)
    {
        if (saveDiamond >= num)
        {
            saveDiamond -= num;
            return true;
        }
        else
        {
            return false;
        }
    }

    //设置体力的使用,1,是金币不足，2是体力不足，0 是成功
    public int SetUseStrength(int CoinNum, int StrengthNum)
    {
        // Both balances are checked before either is deducted, so a failed call spends nothing.
        if (saveStrength >= StrengthNum && saveCoin >= CoinNum)
        {
            saveStrength -= StrengthNum;
            saveCoin -= CoinNum;
            return 0;
        }
        else if (saveCoin < CoinNum)
        {
            // When both coins and strength are short, the coin shortage is reported. For example,
            // with strength 5 and 100 coins, a request for 200 coins and 10 strength returns 1.
            return 1;
        }
        else if (saveStrength < StrengthNum)
        {
            return 2;
        }
        else
        {
            return 2;
        }

    }

    /// <summary>
    /// 设置宠物口粮使用,1,是金币不足，2是食物不足，0 是成功
    /// </summary>
    /// <param name="CoinNum"></param>
    /// <param name="PetFoodNum"></param>
    /// <returns></returns>
    public int SetUsePetFood(int CoinNum, int PetFoodNum)
    {
        // This follows the same all-or-nothing rule as SetUseStrength, with pet food in place of
        // strength. Code 1 takes precedence over code 2.
        if (savePetFood >= PetFoodNum && saveCoin >= CoinNum)
        {
            savePetFood -= PetFoodNum;
            saveCoin -= CoinNum;
            return 0;
        }
        else if (saveCoin < CoinNum)
        {
            return 1;
        }
        else if (savePetFood < PetFoodNum)
        {
            return 2;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// 设置羽毛的使用,1,是金币不足，2是羽毛不足，0 是成功
    /// </summary>
    /// <param name="CoinNum"></param>
    /// <param name="FeatherNum"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public int SetUseWingDeb(int CoinNum, int FeatherNum, int type)
    {
        // type indexes saveOrderWingDebs, which has 3 entries, so it must be 0 to 2.
        if (saveOrderWingDebs[type] >= FeatherNum && saveCoin >= CoinNum)
        {
            saveOrderWingDebs[type] -= FeatherNum;
            saveCoin -= CoinNum;
            return 0;
        }
        else if (saveCoin < CoinNum)
        {
            return 1;
        }
        else if (saveOrderWingDebs[type] < FeatherNum)
        {
            return 2;
        }
        else
        {
            return 2;
        }
    }


    /// <summary>
    /// 通关日志
    /// </summary>

    public void SetDeathLog()
    {
        // This builds one end-of-run record from the current run state and the save fields and
        // passes it to Logment. Player.self, UiMgr.Self, ChapterMgr.self and ReadData.self must
        // all be set, and curChapterI and curPlayerI must be valid indices.
        DeathLog deathLog = new DeathLog();
        deathLog.score = Player.self.curHp;
        deathLog.distance = (int)UiMgr.Self.gamePanel.GetPlayerRunDistance();
        deathLog.capterLevel = curChapterI + 1;
        deathLog.reviveCnt = curReviveNum;
        // The item strings take the form "3_<count>", with a fixed leading 3 followed by the
        // shields used this run or the shields held.
        deathLog.itemConsume = "3" + "_" + curUseBeStrongNum;
        deathLog.diamond = saveDiamond;
        deathLog.result = isGameWin ? 1 : 0;
        deathLog.itemHave = "3" + "_" + saveBeStrongNum;
        deathLog.achieveStar = saveMissions[curChapterI];
        deathLog.coinGet = curCoinGetNum;
        deathLog.capterTime = (int)Time.timeSinceLevelLoad;
        deathLog.hard = ChapterMgr.self.mainChapters[curChapterI].enemyLevelI;
        // The fields are joined with underscores in this order: role id, player level, pet item
        // id, pet level, weapon item id and weapon level, followed by a fixed "_0_0_1". When no
        // pet is equipped, the two pet fields are 0.
        deathLog.heroProperty = UiMgr.Self.roleSelectPanel.PlayerItemId[curPlayerI] + "_" + _savePlayers[curPlayerI].level + "_" + (savePetI >= 0 ? ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[savePetI]].ItemId : 0)
            + "_" + (savePetI >= 0 ? savePetLevels[savePetI] : 0) + "_" + UiMgr.Self.weaponSelectPanel.weaponItemIds[curPlayerI].ItemId[Data.self._savePlayers[curPlayerI].weaponI] + "_" + _savePlayers[curPlayerI].saveWeapons[Data.self._savePlayers[curPlayerI].weaponI].weaponLevel + "_0_0_1";
        Logment.self.setDeathLog(deathLog);
    }

    /// <summary>
    /// 消耗日志
    /// </summary>
    public void SetConsumeLog()
    {
        // Every field of this record is set to zero or empty before it is sent.
        ConsumeLog consumeLog = new ConsumeLog();
        consumeLog.itemID = 0;
        consumeLog.capterLevel = 0;
        consumeLog.ConsumeCardNum = 0;
        consumeLog.consumeDiamond = 0;
        consumeLog.consumeItem = string.Empty;
        consumeLog.uiPos = 0;
        Logment.self.setConsumeLog(consumeLog);
    }

    /// <summary>
    /// 充值日志
    /// </summary>
    public void SetChargeLog()
    {
        // As in SetConsumeLog, the charge record is sent with all fields zeroed or empty.
        ChargeLog chargeLog = new ChargeLog();
        chargeLog.chargeCnt = 0;
        chargeLog.sdkId = 0;
        chargeLog.capterLevel = 0;
        chargeLog.consumeItem = string.Empty;
        chargeLog.uiPos = 0;
        Logment.self.setCharge(chargeLog);
    }

    public int GetMaxUnlockChapterI()
    {
        // This is the chapter after the highest one passed, capped at the last mission index. For
        // example, -1 gives 0, 5 gives 6, and 29 gives 30, which is capped to 29.
        return (int)self.savePassChapterI + 1 >= self.saveMissions.Length ? self.saveMissions.Length - 1 : (int)self.savePassChapterI + 1;
    }

    /// <summary>
    /// 获取所有buff提升后的量
    /// </summary>
    /// <param name="type">提升种类</param>
    /// <param name="level">提升等级</param>
    /// <returns>提升后的量</returns>
    public float GetBuffTotalNum(Buff[] buffs, Buff.Type type, int level)
    {
        // Only the first buff of the requested type counts, and later duplicates are ignored. For
        // example, a base of 10, an increase of 2 per level and level 3 give 16. If no buff
        // matches, the result is 0.
        for (int i = 0; i < buffs.Length; i++)
        {
            if (buffs[i].type == type)
            {
                return buffs[i].numBase + buffs[i].numAddWithLevel * level;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取所有buff单级提升数值
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public float GetBuffNumAddWithLevel(Buff[] buffs, Buff.Type type)
    {
        // This returns the per-level increase of the first matching buff, or 0 if none matches.
        for (int i = 0; i < buffs.Length; i++)
        {
            if (buffs[i].type == type)
            {
                return buffs[i].numAddWithLevel;
            }
        }
        return 0;
    }
    public DebuffEffect[] getDebuffEffects(BiontType biontType)
    {
        // This returns the effects of the first entry whose biontType matches, or null if none
        // does. Callers must handle null.
        for (int i = 0; i < self.BiontDebuffNums.Length; i++)
        {
            if (biontType == self.BiontDebuffNums[i].biontType)
            {
                return self.BiontDebuffNums[i].DebuffEffects;
            }
        }
        return null;
    }

    /// <summary>
    /// The members are used only as indices into saveSuiPian, with XG as 0 up to PT as 6.
    /// Reordering them would remap the saved SuiPian{q} keys.
    /// </summary>
    public enum Temp_SP
    {
        XG,
        MT,
        CM,
        BL,
        XC,
        JJ,
        PT
    }


    /// <summary>
    /// 武器属性
    /// </summary>
    [Serializable]
    public class WeaponProperty
    {
        /// <summary>
        /// One of these is kept per weapon slot of a SavePlayer. Each of its four fields is saved
        /// under its own PlayerPrefs key.
        /// </summary>
        public ObscuredInt weaponLevel;     //武器的等级
        public ObscuredInt weaponStageI;   //武器的不同阶
        public ObscuredBool isHave;         //是否拥有还没有加进来的武器
        public ObscuredBool isTempUse;      //临时获得（体验）
    }

    /// <summary>
    /// 添加碎片
    /// </summary>
    /// <param name="type"></param>
    public void addSP(Temp_SP type)
    {
        // This adds one fragment of the given kind and raises the new-fragment tip flag. The
        // change is not saved until SetSaveData runs.
        saveSuiPian[(int)type]++;
        saveShowNewSpTip = true;
    }

    [Serializable]
    public class SavePlayer
    {
        /// <summary>
        /// This holds the persisted state of one playable character. The per-player loops in
        /// SetSaveData and SetLoadData save every field.
        /// </summary>
        public ObscuredInt level;
        /// <summary>
        /// There are four slots, which start out null until SetLoadData fills them. weaponI selects
        /// the equipped slot in this array.
        /// </summary>
        public WeaponProperty[] saveWeapons = new WeaponProperty[4];

        /// <summary>
        /// 装备武器的I
        /// </summary>
        public ObscuredInt weaponI;
        public ObscuredBool isBuySkin;
        public ObscuredBool isHaveWing;
    }

    /// <summary>
    /// This only wraps an array of weapon objects so it can be edited in the inspector.
    /// </summary>
    [Serializable]
    public class weaponPianQian
    {
        /// <summary>
        ///  1为近战2为其它的
        /// </summary>
        public GameObject[] weapon;
    }

    /// <summary>
    /// These are inspector switches. Awake reads isClearData to wipe PlayerPrefs before loading,
    /// and isAllChapterPass to mark every chapter as passed after loading.
    /// </summary>
    [Serializable]
    public class Build
    {
        public bool isClearData = false;
        public bool isAllChapterPass = false;
        public bool isDirectStart = false;
        public bool isWWW = false;
    }

    public enum GiftType
    {
        /// <summary>
        /// 限时礼包
        /// </summary>
        XSLB,
        /// <summary>
        /// 体验礼包
        /// </summary>
        THLB,
        /// <summary>
        /// 充值礼包
        /// </summary>
        CZLB,
        /// <summary>
        /// 真身VIP
        /// </summary>
        ZZVIP,
        /// <summary>
        /// 试期挑战
        /// </summary>
        SQTZ,
        /// <summary>
        /// 新春王者礼包
        /// </summary>
        XCWZLB,
        /// <summary>
        /// 限购体验礼包
        /// </summary>
        XGTHLB,
        /// <summary>
        /// 超物礼包
        /// </summary>
        CWLB,
        /// <summary>
        /// Run大礼包
        /// </summary>
        RWDLB,
        /// <summary>
        /// 拥有全部礼包
        /// </summary>
        NONE
    }

    /// <summary>
    /// The tip is shown when at least one pet is owned (level above 0) and still below its maximum
    /// level. UiMgr.Self.upPetCost must have an entry for each of the five pet slots.
    /// </summary>
    public void showPetTip(Transform pet_tipTF)
    {
        bool can = false;
        for (int i = 0; i < self.savePetLevels.Length; i++)
        {
            // The loop stops at the first pet that can still be upgraded, because one such pet is
            // enough to show the tip.
            if (self.savePetLevels[i] > 0 && self.savePetLevels[i] < UiMgr.Self.upPetCost[i].maxLevel)
            {
                can = true;
                break;
            }
        }
        if (can)
        {
            pet_tipTF.gameObject.SetActive(true);
        }
        else
        {
            pet_tipTF.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 暂停的时候(时间比例为0)的延时方法
    /// </summary>
    /// <param name="delaytime"></param>
    /// <returns></returns>
    public IEnumerator GameDelayTime(float delaytime)
    {
        // WaitForSeconds counts scaled time, so it would never finish while timeScale is 0. In
        // that case the routine polls real time once per frame. timeScale is checked only once, at
        // the start.
        if (Time.timeScale == 0)
        {
            float starttime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }

}
