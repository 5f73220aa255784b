/*
 * Runs the in-game HUD. Awake wires touch handlers for the skill buttons, pet summon, pause, hand
 * switch and healing bottle. Each frame, Update reads Data.self and Player.self to redraw combo
 * digits, advance skill, pet and fly cooldowns, fire held attack input and expire a trial weapon.
 * SetChangeGamePanel swaps the Run, Attack and Fly button groups when the mode changes, and
 * gameplay code calls the public methods for the room-clear chest, boss HP bars, warnings and
 * tutorial prompts. OnEnable resets per-run state and records OldWeaponI, which OnDisable writes
 * back to the save if a trial weapon replaced it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System;

namespace GamePanel {

public class GamePanel : MonoBehaviour {

    /// <summary>
    /// Offset that parks GoNextTF off screen. It rests at -Xmove, slides in to 0, slides out to
    /// +Xmove and then snaps back to -Xmove.
    /// </summary>
    [System.NonSerialized]
    public float Xmove = 960;
    /// <summary>
    /// Indexed by curPlayerI. Each entry's weaponSkillSprite is indexed by curWeaponI - 1, because
    /// weapon 0 only has the default skill sprite.
    /// </summary>
    public PlayerSkillSprite[] playerSkillSprite;
    /// <summary>
    /// ChangeHand loops over LeftHand.Length and reads RightHand with the same index, so RightHand
    /// needs at least as many entries as LeftHand.
    /// </summary>
    public Transform[] LeftHand;
    public Transform[] RightHand;
    public GameObject ComboObj, ComboNumObj, ComboObjChild;
    public Transform RunTF, AttackTF, FlyTF, GoNextTF, stopPanel, surePanel, gameFail;

    /// <summary>
    /// 宝箱部分
    /// </summary>
    public Transform CarnegeTF, BoxAward, Box, BoxAwardEffect;
    /// <summary>
    /// 关卡Ui提示
    /// </summary>
    public Transform setStartRunIma, setStartAttackIma;
    /// <summary>
    /// Two boss bar slots. setShowBossHp puts the first boss name seen in slot 0 and any other name
    /// in slot 1. isBossHpShow and bossHpIma use the same two indexes.
    /// </summary>
    public Transform[] BossHP;
    public PlayerRunProgress playerRunProgress;
    public Transform SkillUnLockTF, petIma, petSkillEffect;
    public Transform BossComeTF, petMaskTF;
    public RectTransform leftBtn, rightBtn, SkillIma, BossSkillWarning;
    public Transform DropedWeapon, Tip;
    public Text BoxAwardText;
    /// <summary>
    /// ComboNumImage holds the digit images filled by SetImageNumber. skillCDTmImage runs parallel
    /// to skillBtn, skillIsInCD, _skillCD and skillsCdTexts, one entry per skill button.
    /// </summary>
    public Image[] ComboNumImage, skillCDTmImage;
    public Image FlySkillCDImage;
    public Image[] btnSwitchIma;
    public Image petSkillCDTmImage, vipReliveIma;
    public Image[] bossHpIma;
    public RawImage beAttack;
    public Transform[] SkillBtnParents;
    public GameObject[] skillBtn;
    public GameObject petSkillBtn, StopBtn;
    /// <summary>
    /// petImaSprite is indexed by Data.self.curPetI. When no pet is current, the entry at
    /// savePetLevels.Length - 1 is shown instead.
    /// </summary>
    public Sprite[] skillImaSprite, petImaSprite, AttackOrJumpIma;
    public AudioClip boxAwardAudioClip, startAttackAudioClip;
    public AudioClip[] startGameAudioClip;
    /// <summary>
    /// Seconds between repeated run attacks while the run-attack button is held. A press at t=10
    /// fires at once, then Update fires again at 10.5, 11.0 and so on.
    /// </summary>
    private const float runAttackCD = 0.5f;

    /// <summary>
    /// Screen position of SkillIma recorded in initAllComponent. The skill-unlock tween snaps the
    /// icon back here after it flies to the skill button.
    /// </summary>
    private Vector3 initSkillImaV3;
    private Animator boxAni;
    /// <summary>
    /// 隐藏go跳跃图标的时间
    /// </summary>
    public float hideGoNexttm;
    /// <summary>
    /// minSkillCD is the floor getSkillCD applies to each cooldown. bgRefreshPlay counts down the
    /// length of the last skill voice clip before music volume is restored. speakRapTm counts down
    /// the start-run voice so the resume countdown knows whether to replay the speak source.
    /// </summary>
    private float minSkillCD, bgRefreshPlay, speakRapTm;
    [System.NonSerialized]
    public bool isDown;
    /// <summary>
    /// bgAudioPuase is set when a skill clip starts and cleared in Update once bgRefreshPlay
    /// reaches zero.
    /// </summary>
    private bool isRight, bgAudioPuase;
    /// <summary>
    /// Seconds left on the pet and fly cooldowns; 0 means ready. Both count down in showSkillCD.
    /// </summary>
    private float petSkillInCd, FlySkillInCd;
    /// <summary>
    /// Last combo count drawn. Update redraws the digits only when Data.self.curComboNum differs
    /// from it.
    /// </summary>
    private int Combo;
    /// <summary>
    /// _skillCD holds each button's full cooldown and skillIsInCD the time left. getSkillCD
    /// rebuilds both together: one entry for weapon 0, three for any other weapon.
    /// </summary>
    private List<float> _skillCD = new List<float>(3);
    public List<float> skillIsInCD = new List<float>(3);
    public string[] petSkill;
    /// <summary>
    /// curPlayerI and curWeaponI are copied from the save by GetValue. PickUpPlayerI and
    /// PickUpWeaponI hold the current trial weapon, with -1 meaning none picked yet.
    /// </summary>
    private int curPlayerI = -1, curWeaponI = -1, PickUpPlayerI = -1, PickUpWeaponI = -1;
    /// <summary>
    /// OldWeaponI is the weapon equipped when the panel opened. An expired trial weapon, the chest
    /// reward path and OnDisable all restore it.
    /// </summary>
    [System.NonSerialized]
    public int OldWeaponI;

    /// <summary>
    /// 冒险模式中总体攻击房间的数量，防止游戏场景中重新打开界面重算，重新设置（修复bug）
    /// </summary>
    private int curAttackRoomI;

    #region 限时武器
    /// <summary>
    /// Gates checkFreeUseWeapon. It is set by ChangeWeapon(true) and cleared when the trial ends.
    /// </summary>
    private bool IsUsePickUpWeapon;
    /// <summary>
    /// Seconds left for a time-limited trial. OnEnable sets it to 30, and setFreeUseWeaponLimit
    /// replaces it with limitNum for TimeLimit.
    /// </summary>
    private float FreeUseTime;
    private WeaponTrg.limitType limitType;
    /// <summary>
    /// For TimeLimit this is seconds. For the boss limit it is a boss HP percentage below which the
    /// trial ends.
    /// </summary>
    private int limitNum;
    /// <summary>
    /// Which BossHP slot (0 or 1) the boss-limited trial watches.
    /// </summary>
    private int limit_bossIndex;
    /// <summary>
    /// Latest HP fraction of the watched boss, fed by setShowBossHp. It starts at 100 so the
    /// percentage check cannot end the trial before the first real value arrives.
    /// </summary>
    private float limit_bossHpMultiple;
    #endregion

    /// <summary>
    /// 暂存GameMode状态，普通与头目切换武器使用
    /// </summary>
    [System.NonSerialized]
    public GameMode TemGameMode;

    /// <summary>
    /// 宠物技能是否亮起
    /// </summary>
    private bool IsPetSkilllLight;

    /// <summary>
    /// 首次获得召唤兽技能
    /// </summary>
    private bool IsFirstSetPetSkill;

    /// <summary>
    /// 购买召唤兽之前使用过召唤兽
    /// </summary>
    private bool IsBuyDragon;

    #region 对象引用
    public FlyTeach flyTeach;
    public WeaponBtn WeaponBtn;
    public TaskShow taskShow;
    public ChapterGoal chapterGoal;
    public Transform bgTF;
    public Transform skillParent;
    public Transform freeWeaponTextTF;
    public Text petSkillCdText;
    public Text flySkillCdText;
    public Text[] skillsCdTexts;
    public Joystick joystick;
    public ChuChang chuChang;
    #endregion

    public GameObject continueObj, restart, exit, setBtnDir, sureObj, canelObj;

    /// <summary>
    /// isAttack and isRunAttack mirror held buttons and are polled in Update. isTeached makes the
    /// normal-attack tutorial advance only once per enable.
    /// </summary>
    private bool isAttack, isTeached, isRunAttack;
    private float runAttackTime;
    /// <summary>
    /// True while the damage flash tween runs, so repeated hits do not stack flashes.
    /// </summary>
    private bool showBeAttack;
    /// <summary>
    /// Name of the first boss reported since OnEnable, which clears it. It decides whether a boss
    /// uses bar slot 0 or 1.
    /// </summary>
    private string BossName;
    private int bossI;
    private bool[] isBossHpShow = new bool[2];
    /// <summary>
    /// Scratch value shared by the fill computations in showSkillCD.
    /// </summary>
    private float tempFillAmount;
    public Transform CountDownTF, CountDownText;

    #region 奖励瓶
    public GameObject bottleObj;
    public Text bottleNum;
    /// <summary>
    /// Fraction of HP passed to Player.SetRecoverHp per bottle used.
    /// </summary>
    public float addHPPercent = 0.2f;
    public GameObject bottlePrefab;
    #endregion
    /// <summary>
    /// Registers every button handler once for the lifetime of the object, then sets the hand
    /// layout and caches component references.
    /// </summary>
    private void Awake() {
        EventTriggerListener.Get(petSkillBtn).SetEventHandle(EnumTouchEventType.OnClick, setPetSkill);
        EventTriggerListener.Get(StopBtn).SetEventHandle(EnumTouchEventType.OnClick, stopGame);
        EventTriggerListener.Get(continueObj).SetEventHandle(EnumTouchEventType.OnClick, continueGame);
        EventTriggerListener.Get(restart).SetEventHandle(EnumTouchEventType.OnClick, reStartGame);
        EventTriggerListener.Get(exit).SetEventHandle(EnumTouchEventType.OnClick, exitGame);
        EventTriggerListener.Get(setBtnDir).SetEventHandle(EnumTouchEventType.OnClick, setBtnLeft);
        EventTriggerListener.Get(sureObj).SetEventHandle(EnumTouchEventType.OnClick, Sure);
        EventTriggerListener.Get(canelObj).SetEventHandle(EnumTouchEventType.OnClick, Canel);
        EventTriggerListener.Get(bottleObj).SetEventHandle(EnumTouchEventType.OnClick, UseBottle);
        for (int i = 0; i < skillBtn.Length; i++) {
            // The loop index is copied so each skill button's handler receives its own index as
            // _params[0] in SetReleaseSkills.
            int _i = i;
            EventTriggerListener.Get(skillBtn[_i]).SetEventHandle(EnumTouchEventType.OnClick, SetReleaseSkills, _i);
        }
        initAllComponent();
    }

    /// <summary>
    /// 初始化所有组件状态
    /// </summary>
    private void initAllComponent() {
        // A false saveIsLeftHand shows switch image 0 and calls ChangeHand(true); a true value
        // does the opposite. setBtnLeft toggles with the same mapping.
        if (!Data.self.saveIsLeftHand) {
            btnSwitchIma[0].gameObject.SetActive(true);
            btnSwitchIma[1].gameObject.SetActive(false);
            ChangeHand(true);
        } else {
            btnSwitchIma[0].gameObject.SetActive(false);
            btnSwitchIma[1].gameObject.SetActive(true);
            ChangeHand(false);
        }
        initSkillImaV3 = SkillIma.position;
        boxAni = Box.GetComponent<Animator>();
    }

    /// <summary>
    /// 切换行走图标与攻击图标的左右手状态
    /// </summary>
    /// <param name="isLeft"></param>
    private void ChangeHand(bool isLeft) {
        for (int i = 0; i < LeftHand.Length; i++) {
            LeftHand[i].gameObject.SetActive(isLeft);
            RightHand[i].gameObject.SetActive(!isLeft);
        }
    }

    /// <summary>
    /// 重置所有gameObj状态
    /// </summary>
    private void reSetAllComponent() {
        // Parks the go-next banner off screen to the left, then shows the button group for the
        // saved game mode.
        GoNextTF.localPosition = new Vector3(-Xmove, 0, 0);
        SetChangeGamePanel(Data.self.curGameMode);
    }

    /// <summary>
    /// 开启面板方法
    /// </summary>
    void OnEnable() {
        // Pushes this panel onto UiPos; OnDisable pops the last entry.
        UiMgr.Self.UiPos.Add(LogUiPos.gamePanel);
        // GetValue must run before OldWeaponI is recorded and before SetSkillSprite and
        // getSkillCD, which read curPlayerI and curWeaponI.
        GetValue();
        OldWeaponI = curWeaponI;
        reSetAllComponent();
        SetSkillSprite();
        //恢复技能按钮
        for (int i = 0; i < Data.self.saveIsSkills.Length; i++) {
            // The loop runs over saveIsSkills.Length and indexes skillBtn, so skillBtn needs at
            // least that many entries. A locked skill's listener is disabled, and showSkillCD then
            // draws its cover fully filled.
            EventTriggerListener.Get(skillBtn[i].gameObject).enabled = Data.self.saveIsSkills[i];
        }
        SkillUnLockTF.gameObject.SetActive(false);
        // Shows the current pet's icon, or the last sprite slot when no pet is selected (curPetI
        // below 0).
        if (Data.self.curPetI >= 0) {
            petSkillBtn.GetComponent<Image>().sprite = petImaSprite[Data.self.curPetI];
        } else {
            petSkillBtn.GetComponent<Image>().sprite = petImaSprite[Data.self.savePetLevels.Length - 1];
        }
        speakRapTm = 0;
        for (int i = 0; i < BossHP.Length; i++) {
            BossHP[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < isBossHpShow.Length; i++) {
            isBossHpShow[i] = false;
        }
        // The run progress bar only appears in Main chapter mode.
        playerRunProgress.gameObject.SetActive(Data.self.curChapterMode == ChapterMode.Main);
        Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);
        //隐藏状态
        setStartRunIma.gameObject.SetActive(false);
        for (int i = 0; i < skillIsInCD.Count; i++) {
            skillIsInCD[i] = 0;
        }
        // SetStopBtn itself forces false while savePassChapterI < 1, so both branches give a
        // disabled pause button until the first chapter is passed.
        if (Data.self.savePassChapterI < 1) {
            SetStopBtn(false);
        } else {
            SetStopBtn(true);
        }
        petSkillInCd = 0;
        FlySkillInCd = 0;
        IsPetSkilllLight = false;
        // Rebuilds the cooldown lists for the weapon just read, which replaces the zeroing done
        // above.
        getSkillCD();
        curAttackRoomI = 0;
        //Boss血条专属
        BossName = null;
        WeaponBtn.gameObject.SetActive(false);
        BossSkillWarning.gameObject.SetActive(false);
        BossComeTF.gameObject.SetActive(false);
        BoxAward.gameObject.SetActive(false);
        #region 限时武器
        IsUsePickUpWeapon = false;
        FreeUseTime = 30;
        #endregion
        #region 召唤兽相关
        // A player who owns no pet, in chapter 1 with nothing passed, gets one free summon;
        // setPetSkill consumes it.
        if (Data.self.savePetI < 0 && Data.self.curChapterI == 1 && Data.self.savePassChapterI < 1) {
            IsFirstSetPetSkill = true;
        }
        // Records whether a pet above index 0 was owned on entry. OnDisable uses this to tell a
        // trial pet from a bought one.
        if (Data.self.savePetI > 0) {
            IsBuyDragon = true;
        } else {
            IsBuyDragon = false;
        }
        #endregion
        isAttack = false;
        isRunAttack = false;
        isTeached = false;
        // Releases any held attack input. AttackUp also calls Player.self.OverAttack, so
        // Player.self must exist when the panel is enabled.
        AttackUp();
        RunAttackUp();
        freeWeaponTextTF.gameObject.SetActive(false);
        petSkillCdText.text = string.Empty;
        flySkillCdText.text = string.Empty;
        for (int i = 0; i < skillsCdTexts.Length; i++) {
            skillsCdTexts[i].text = string.Empty;
        }
        UiMgr.Self.ShowGift(true);
        Debug.Log("opanmainshow***********************");
        ShowBottleNum();
    }

    /// <summary>
    /// 获取缓存数据
    /// </summary>
    private void GetValue() {
        // Reads the equipped weapon of the current player from the save, cast to int for indexing.
        curPlayerI = Data.self.curPlayerI;
        curWeaponI = (int)Data.self._savePlayers[curPlayerI].weaponI;
    }

    /// <summary>
    /// 关闭面板方法
    /// </summary>
    private void OnDisable() {
        // If a trial weapon was still equipped, the weapon from panel open is written back and
        // saved.
        if (OldWeaponI != (int)Data.self._savePlayers[Data.self.curPlayerI].weaponI) {
            Data.self._savePlayers[Data.self.curPlayerI].weaponI = OldWeaponI;
            Data.self.SetSaveData();
        }
        WeaponBtn.gameObject.SetActive(false);
        vipReliveIma.gameObject.SetActive(false);
        AttackTF.GetComponent<PanelMove>().hideThisTF();
        FlyTF.GetComponent<PanelMove>().hideThisTF();
        petSkillEffect.gameObject.SetActive(false);
        // Guarded pop that matches the push in OnEnable.
        if (UiMgr.Self.UiPos.Count >= 1) {
            UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
        }
        TimeScale.SetNormalTimeScale(1f);
        #region 试用到期后，删除召唤兽
        // Trial pet cleanup: in chapter 1 with nothing passed, a current pet at max level that was
        // not owned on entry has its level reset to 0.
        if (Data.self.curPetI > 0 && !IsBuyDragon && Data.self.savePetLevels[Data.self.curPetI] == UiMgr.Self.upPetCost[Data.self.curPetI].maxLevel && Data.self.curChapterI == 1 && Data.self.savePassChapterI < 1) {
            Data.self.savePetLevels[Data.self.curPetI] = 0;
        }
        #endregion
    }

    /// <summary>
    /// 设置暂停按钮状态
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetStopBtn(bool isEnable) {
        // Until the first chapter is passed, pause stays disabled whatever the caller asks.
        if (Data.self.savePassChapterI < 1) {
            isEnable = false;
        }
        EventTriggerListener.Get(StopBtn).enabled = isEnable;
    }

    /// <summary>
    /// 进入商城
    /// </summary>
    public void GoMall() {
        // The mall is unavailable until the first chapter is passed.
        if (Data.self.savePassChapterI < 1) {
            return;
        }
        UiMgr.Self.mallCenter.gameObject.SetActive(true);
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
    }

    /// <summary>
    /// 设置当前技能图标
    /// </summary>
    private void SetSkillSprite() {
        // Weapon 0 has only the default skill, so buttons 1 and 2 are hidden. Any other weapon w
        // shows the sprites at weaponSkillSprite[w - 1]; for example, w = 2 uses entry 1.
        if (curWeaponI == 0) {
            skillBtn[0].GetComponent<Image>().sprite = playerSkillSprite[curPlayerI].DefaultSprite;
            skillBtn[1].gameObject.SetActive(false);
            skillBtn[2].gameObject.SetActive(false);
        } else {
            //3个技能按钮全点亮
            skillBtn[1].gameObject.SetActive(true);
            skillBtn[2].gameObject.SetActive(true);
            skillBtn[0].GetComponent<Image>().sprite = playerSkillSprite[curPlayerI].DefaultSprite;
            skillBtn[1].GetComponent<Image>().sprite = playerSkillSprite[curPlayerI].weaponSkillSprite[curWeaponI - 1].FirstSkillSprite;
            skillBtn[2].GetComponent<Image>().sprite = playerSkillSprite[curPlayerI].weaponSkillSprite[curWeaponI - 1].SecondSkillSprite;
        }
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="gameMode"></param>
    public void SetChangeGamePanel(GameMode gameMode) {
        // Records the mode for ChangeWeapon, then shows one button group and hides the other two
        // through PanelMove.
        TemGameMode = gameMode;
        switch (gameMode) {
            case GameMode.Run:
                isAttack = false;
                // Leaving attack mode drops held attack flags and stops the player's attack, so a
                // finger held across the switch does not keep attacking.
                SetRunAttackMove();
                SetAttackMove();
                Player.self.OverAttack();
                ComboObj.gameObject.SetActive(false);
                AttackTF.GetComponent<PanelMove>().hideThisTF();
                FlyTF.GetComponent<PanelMove>().hideThisTF();
                RunTF.gameObject.SetActive(true);
                break;
            case GameMode.Attack:
                isRunAttack = false;
                SetSkillSprite();
                ComboObj.gameObject.SetActive(false);
                RunTF.GetComponent<PanelMove>().hideThisTF();
                FlyTF.GetComponent<PanelMove>().hideThisTF();
                AttackTF.gameObject.SetActive(true);
                // The first boss fight after each enable disables pause and reveals the pet button
                // through showPetSkillBtn, which turns pause back on after five seconds.
                if (!IsPetSkilllLight) {//第一次 进入头目战
                    IsPetSkilllLight = true;
                    SetStopBtn(false);
                    StartCoroutine(showPetSkillBtn());
                }
                // When the equipped weapon differs from OldWeaponI, at 0.7 s buttons 1 and 2 move
                // onto bgTF with their highlight animation. At 1.2 s they return to skillParent at
                // 0.9 scale, placed right after button 0.
                if (OldWeaponI != curWeaponI) {
                    Tool.SetCoroutine(this, () => {
                        bgTF.gameObject.SetActive(true);
                        SkillBtnParents[1].SetParent(bgTF);
                        SkillBtnParents[1].SetSiblingIndex(0);
                        SkillBtnParents[2].SetParent(bgTF);
                        SkillBtnParents[2].SetSiblingIndex(1);
                        SetSkillBtnEffect(true);
                    }, 0.7f, false);
                    Tool.SetCoroutine(this, () => {
                        SkillBtnParents[1].SetParent(skillParent);
                        SkillBtnParents[1].localScale = Vector3.one * 0.9f;
                        // Sibling indexes are taken from the already-placed button, keeping the
                        // order 0, 1, 2 under skillParent.
                        SkillBtnParents[1].SetSiblingIndex(SkillBtnParents[0].GetSiblingIndex() + 1);
                        SkillBtnParents[2].SetParent(skillParent);
                        SkillBtnParents[2].localScale = Vector3.one * 0.9f;
                        SkillBtnParents[2].SetSiblingIndex(SkillBtnParents[1].GetSiblingIndex() + 1);
                        bgTF.gameObject.SetActive(false);
                        SetSkillBtnEffect(false);
                    }, 1.2f, false);
                }
                break;
            case GameMode.Fly:
                isAttack = false;
                SetRunAttackMove();
                SetAttackMove();
                Player.self.OverAttack();
                isRunAttack = false;
                ComboObj.gameObject.SetActive(false);
                AttackTF.GetComponent<PanelMove>().hideThisTF();
                RunTF.GetComponent<PanelMove>().hideThisTF();
                FlyTF.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 展示宠物技能
    /// </summary>
    /// <returns></returns>
    IEnumerator showPetSkillBtn() {
        // The button starts fully covered and untouchable. The five-second wait uses scaled time,
        // so pausing lengthens it.
        petSkillBtn.gameObject.SetActive(Data.self.savePassChapterI >= 0);
        petSkillCDTmImage.fillAmount = 1;
        EventTriggerListener.Get(petSkillBtn).enabled = false;
        yield return new WaitForSeconds(5f);
        petSkillCDTmImage.fillAmount = 0;
        petSkillEffect.gameObject.SetActive(true);
        EventTriggerListener.Get(petSkillBtn).enabled = true;
        SetStopBtn(true);
        // The first chapter 1 run with nothing passed starts the pet tutorial once the button
        // becomes usable.
        if (Data.self.curChapterI == 1 && Data.self.savePassChapterI < 1) {//第一次开始引导
            UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Pet);
        }
    }

    #region 跳楼整体逻辑
    /// <summary>
    /// curAttackRoomI is incremented before showAward compares it with attackRoomCount, so clearing
    /// the last room (count N, counter now N) opens the chest. Pause is disabled until showAward
    /// restores it.
    /// </summary>
    public void showGoNext() {
        curAttackRoomI++;
        StartCoroutine(showAward());
        SetStopBtn(false);
    }

    IEnumerator showAward() {
        // Gold roll: Random.Range on ints excludes its max. A rand below 70 (70%) gives 50 to 99
        // gold; otherwise 100 to 149. For example, rand 85 falls in the second band.
        if (curAttackRoomI >= playerRunProgress.attackRoomCount) {
            BoxAward.gameObject.SetActive(true);
            int rand = UnityEngine.Random.Range(0, 100);
            int awrdGold;
            if (rand < 70) {//70%
                awrdGold = UnityEngine.Random.Range(50, 100);
            } else {//30%
                awrdGold = UnityEngine.Random.Range(100, 150);
            }
            Data.self.saveCoin += awrdGold;
            Data.self.SetSaveData();
            BoxAwardText.text = awrdGold.ToString();
            yield return new WaitForSeconds(1f);
            boxAni.SetTrigger("1");
            BoxAward.FindChild("CoinDrop").gameObject.SetActive(true);
            Data.self.SetPlayEffectAC(boxAwardAudioClip);
            yield return new WaitForSeconds(2.5f);
            BoxAward.FindChild("CoinDrop").gameObject.SetActive(false);
            BoxAward.gameObject.SetActive(false);
        }
        // Banner timing: it slides in over 0.5 s, stays until 1.5 s, slides out over 0.5 s and
        // then snaps back to -Xmove for the next use.
        GoNextTF.DOLocalMoveX(0, 0.5f).SetEase(Ease.InCubic);
        yield return new WaitForSeconds(1.5f);//等待现实
        GoNextTF.DOLocalMoveX(Xmove, 0.5f).OnComplete(() => {//隐藏
            GoNextTF.localPosition = new Vector3(-Xmove, 0, 0);
        });
        yield return new WaitForSeconds(0.5f);//切换
        // After the banner, the mode returns to Run and player control is handed back.
        Data.self.curGameMode = GameMode.Run;
        Player.self.SetState(Player.StateEnum.Move);
        Player.self.IsDisControl = false;
        if (curAttackRoomI < playerRunProgress.attackRoomCount) {//还有冒险房间
            playerRunProgress.gameObject.SetActive(true);
        }
        //恢复暂停按钮
        SetStopBtn(true);
        #region 使用宝箱奖励
        // After the last room of chapter 0 with no chapter passed, either the pick-up panel opens
        // for player 0 weapon 3, or the player is reverted to OldWeaponI.
        if (curAttackRoomI >= playerRunProgress.attackRoomCount && Data.self.curChapterI == 0 && Data.self.savePassChapterI < 0) {
            if (UiMgr.Self.isShowBuyAfterUse) {
                UiMgr.Self.pickUpPanel.OpenPickUp(0, 3, true);
            } else {
                if (Player.self != null) {
                    Data.self._savePlayers[Data.self.curPlayerI].weaponI = OldWeaponI;
                    Data.self.SetSaveData();
                    Player.self.SetWeapon(OldWeaponI, Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[OldWeaponI].weaponLevel, Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[OldWeaponI].weaponStageI);
                    ChangeWeapon(false);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// 获得奖励并胜利
    /// </summary>
    public void ShowWinInAttackRoom() {
        // Shows the chest, weapon drop and win sequence, with pause disabled while it plays.
        StartCoroutine(SetAwardAndWin());
        SetStopBtn(false);
    }

    /// <summary>
    /// Uses the same 70/30 gold roll as showAward. The steps wait 1 s, 1 s, 2.5 s and 1 s, so
    /// SetWinState is called about 5.5 s after the start.
    /// </summary>
    IEnumerator SetAwardAndWin() {
        BoxAward.gameObject.SetActive(true);
        int rand = UnityEngine.Random.Range(0, 100);
        int awrdGold;
        if (rand < 70) {//70%
            awrdGold = UnityEngine.Random.Range(50, 100);
        } else {//30%
            awrdGold = UnityEngine.Random.Range(100, 150);
        }
        Data.self.saveCoin += awrdGold;
        Data.self.SetSaveData();
        BoxAwardText.text = awrdGold.ToString();
        yield return new WaitForSeconds(1f);
        boxAni.SetTrigger("1");
        BoxAward.FindChild("CoinDrop").gameObject.SetActive(true);
        Data.self.SetPlayEffectAC(boxAwardAudioClip);
        yield return new WaitForSeconds(1f);
        Tip.gameObject.SetActive(true);
        DropedWeapon.gameObject.SetActive(true);
        // The dropped weapon spins while the tip shows, then switches to its scale-move component
        // before it is hidden.
        DropedWeapon.GetComponent<DoScaleMove>().enabled = false;
        DropedWeapon.GetComponent<DoRotate>().enabled = true;
        ShowDropWeapon();
        yield return new WaitForSeconds(2.5f);
        BoxAward.FindChild("CoinDrop").gameObject.SetActive(false);
        Tip.gameObject.SetActive(false);
        DropedWeapon.GetComponent<DoRotate>().enabled = false;
        DropedWeapon.GetComponent<DoScaleMove>().enabled = true;
        yield return new WaitForSeconds(1f);
        DropedWeapon.gameObject.SetActive(false);
        BoxAward.gameObject.SetActive(false);
        Player.self.SetWinState();
    }

    /// <summary>
    /// 是否掉落武器
    /// </summary>
    /// <returns></returns>
    public bool IsDrop() {
        // A weapon drop applies in exactly two cases: chapter 1 with 0 passed (player 1, weapon 2)
        // and chapter 4 with 3 passed (player 0, weapon 2). Each counts only when that weapon is
        // neither owned nor already on trial.
        if (Data.self.curChapterI == 1 && Data.self.savePassChapterI == 0 && !Data.self._savePlayers[1].saveWeapons[2].isTempUse && !Data.self._savePlayers[1].saveWeapons[2].isHave) {
            return true;
        }
        if (Data.self.curChapterI == 4 && Data.self.savePassChapterI == 3 && !Data.self._savePlayers[0].saveWeapons[2].isTempUse && !Data.self._savePlayers[0].saveWeapons[2].isHave) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 展示掉落武器
    /// </summary>
    private void ShowDropWeapon() {
        // Marks the matching weapon as on trial and saves. After this, IsDrop returns false for
        // that case.
        if (Data.self.curChapterI == 1) {
            DropedWeapon.GetChild(0).gameObject.SetActive(true);
            DropedWeapon.GetChild(1).gameObject.SetActive(false);
            Data.self._savePlayers[1].saveWeapons[2].isTempUse = true;
            Tip.GetChild(1).GetComponent<Text>().text = "恭喜获得武器“弧齿雷刀（残）”！";
        }
        if (Data.self.curChapterI == 4) {
            DropedWeapon.GetChild(0).gameObject.SetActive(false);
            DropedWeapon.GetChild(1).gameObject.SetActive(true);
            Data.self._savePlayers[0].saveWeapons[2].isTempUse = true;
            Tip.GetChild(1).GetComponent<Text>().text = "恭喜获得武器“铁鲨银钩钻（残）”！";
        }
        Data.self.SetSaveData();
    }
    #endregion

    #region 走位提示
    /// <summary>
    /// 显示跳楼技能左右选择
    /// </summary>
    public void showCarnege() {
        // Shows the left/right choice prompt for 0.9 s, then hides it through PanelMove.
        StartCoroutine(showCarnegeTF());
    }

    IEnumerator showCarnegeTF() {
        CarnegeTF.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.9f);//现实0.9f
        CarnegeTF.GetComponent<PanelMove>().hideThisTF();
    }
    #endregion

    #region 复杂技能

    /// <summary>
    /// Without Player.self the whole frame is skipped, so cooldowns, trial timers and held input
    /// all freeze until a player exists.
    /// </summary>
    void Update() {
        if (Player.self == null) {
            return;
        }
        #region 连击
        // Digits are redrawn and the animator replayed only when the combo value changes. A value
        // below 1 hides the combo display.
        if (Combo != Data.self.curComboNum) {
            Combo = Data.self.curComboNum;
            if (Combo < 1) {
                ComboObj.SetActive(false);
                ComboObjChild.SetActive(false);
            } else {
                UiMgr.Self.SetImageNumber(Combo, ComboNumImage, UiMgr.NumSpriteEnum.Red, false, false);
                ComboObj.SetActive(true);
                ComboObjChild.SetActive(true);
                ComboNumObj.GetComponent<Animator>().Play(0);
            }
        }
        #endregion
        // Outside attack mode, movement control is re-enabled every frame.
        if (Data.self.curGameMode != GameMode.Attack) {
            Player.self.SetControlMove(true, true);
        }
        #region 暂停bg音效播放
        // Once the skill voice clip has had its full length, background volume goes back to 1 if
        // music is enabled.
        if (bgAudioPuase) {
            if (bgRefreshPlay > 0) {
                bgRefreshPlay -= Tool.deltaTime;
            } else {
                if (Data.self.saveIsMusic) {
                    Data.self.SetBgAudioVolume(1);
                }
                bgAudioPuase = false;
            }
        }
        #endregion
        //说话的时间
        speakRAP();
        showSkillCD();
        checkFreeUseWeapon();
        // A held normal attack fires every frame. Run attack is throttled by runAttackCD.
        if (isAttack) {
            SetAttack();
        }
        if (isRunAttack && Tool.time - runAttackTime >= runAttackCD) {
            runAttackTime = Tool.time;
            SetRunAttack();
        }
    }
    #endregion

    #region 角色行为逻辑

    public void AttackDown() {
        isAttack = true;
    }

    public void AttackUp() {
        isAttack = false;
        Player.self.OverAttack();
    }

    /// <summary>
    /// The first attack after each enable advances the normal-attack tutorial.
    /// </summary>
    private void SetAttack() {
        Player.self.SetControlAttack();
        if (!isTeached) {
            isTeached = true;
            UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.NormalAttack);
        }
    }

    public void RunAttackDown() {
        isRunAttack = true;
        runAttackTime = Tool.time;
        SetRunAttack();
    }
    public void RunAttackUp() {
        isRunAttack = false;
    }
    /// <summary>
    /// Acts only while saveGameTeachI is 0 or above. The call made at 0 hides the last tutorial
    /// prompt and moves the counter to -1.
    /// </summary>
    private void SetRunAttack() {
        if (Data.self.saveGameTeachI < 0) {
            return;
        }
        Player.self.SetControlRunAttack();
        if (Data.self.saveGameTeachI == 0) {
            UiMgr.Self.teachPanel.SetHideLastTeach();
            Data.self.saveGameTeachI--;
        }
    }

    /// <summary>
    /// Same gate as SetRunAttack. From 1 upward a jump advances the Game tutorial; at 0 it hides
    /// the prompt and decrements the counter.
    /// </summary>
    public void SetRunJump() {
        if (Data.self.saveGameTeachI < 0) {
            return;
        }
        Player.self.SetControlJump();
        if (Data.self.saveGameTeachI < 1) {
            UiMgr.Self.teachPanel.SetHideLastTeach();
            if (Data.self.saveGameTeachI == 0) {
                Data.self.saveGameTeachI--;
            }
        } else {
            UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Game);
        }
    }

    #endregion

    #region 提示Ui事件
    /// <summary>
    /// 开始跑动
    /// </summary>
    public void SetBeginRun() {
        hideRunIma();
    }

    /// <summary>
    /// 播放开跑语音
    /// </summary>
    private void hideRunIma() {
        // speakRapTm is set to the clip length so continueGame replays the speak source only if
        // the line was still playing.
        Data.self.SetPlaySpeakAC(startGameAudioClip[Data.self.curPlayerI]);
        speakRapTm = startGameAudioClip[Data.self.curPlayerI].length;
    }
    private void speakRAP() {
        if (speakRapTm > 0) {
            speakRapTm -= Tool.deltaTime;
        }
    }

    public void StartAttack() {
        StartCoroutine(hideAttackIma());
    }

    IEnumerator hideAttackIma() {
        setStartAttackIma.gameObject.SetActive(true);
        Data.self.SetPlayEffectAC(startAttackAudioClip);
        CameraMgr.self.shakeScreen();
        yield return new WaitForSeconds(1f);
        //关闭提示图标
        setStartAttackIma.gameObject.SetActive(false);
        // Chapter 0 only. In room 0 the normal-attack tutorial runs once per save. In room 1,
        // skills 1 and 2 unlock once: the icon shows for 1 s, flies to button 1 over 0.7 s, then
        // both skills are saved as unlocked and their listeners enabled.
        if (Data.self.curChapterI == 0) {
            if (curAttackRoomI == 0) {//冒险第一关第一个房间
                if (!Data.self.saveIsTeachNormalAttack) {
                    Data.self.saveIsTeachNormalAttack = true;
                    UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.NormalAttack);
                }
            } else if (curAttackRoomI == 1) {//冒险第一关第二个房间解锁技能
                if (!Data.self.saveIsSkills[1]) {
                    SkillUnLockTF.gameObject.SetActive(true);
                    SkillIma.GetComponent<Image>().sprite = skillImaSprite[0];
                    yield return new WaitForSeconds(1f);
                    SkillIma.DOMove(skillBtn[1].transform.position, 0.7f).OnComplete(() => {
                        SkillIma.position = initSkillImaV3;
                        SkillUnLockTF.gameObject.SetActive(false);
                        Data.self.saveIsSkills[1] = true;
                        Data.self.saveIsSkills[2] = true;
                        EventTriggerListener.Get(skillBtn[1].gameObject).enabled = Data.self.saveIsSkills[1];
                        EventTriggerListener.Get(skillBtn[2].gameObject).enabled = Data.self.saveIsSkills[2];
                        Data.self.SetPlaySpeakAC(UiMgr.Self.UseSkillAudioClip);
                        UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Skill1);//技能1教学
                    });
                }
            }
        }
    }

    /// <summary>
    /// 显示VIP复活提示
    /// </summary>
    public void SetVipRelive() {
        StartCoroutine(hideReliveIma());
    }
    IEnumerator hideReliveIma() {
        vipReliveIma.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);//现实1f时间
        vipReliveIma.gameObject.SetActive(false);
    }

    /// <summary>
    /// 被伤害
    /// </summary>
    public void setBeAttack() {
        // Fades the overlay in over 0.2 s and out over 0.2 s. The flag ignores hits until the
        // fade-out completes.
        if (!showBeAttack) {
            showBeAttack = true;
            beAttack.DOColor(new Color(255f, 255f, 255f, 1), 0.2f).OnComplete(() => {
                beAttack.DOColor(new Color(255f, 255f, 255f, 0f), 0.2f).OnComplete(() => {
                    showBeAttack = false;
                });
            });
        }
    }

    /// <summary>
    /// 是否显示Boss的血量
    /// </summary>
    public void setShowBossHp(float bossHpMultiple, string bossName) {
        // For example, bosses "A" then "B" use slots 0 and 1, and a later "A" goes back to slot 0.
        // A multiple of 0 or less hides that slot's bar.
        if (BossName == null) {
            BossName = bossName;
        }
        if (BossName == bossName) {
            bossI = 0;
        } else {
            bossI = 1;
        }
        if (bossHpMultiple <= 0) {
            BossHP[bossI].gameObject.SetActive(false);
            isBossHpShow[bossI] = false;
            return;
        }
        #region 限时武器
        // Feeds the boss-limited trial check only for the watched slot.
        if (bossI == limit_bossIndex && IsUsePickUpWeapon && limitType == WeaponTrg.limitType.BossLimit) {
            limit_bossHpMultiple = bossHpMultiple;
        }
        #endregion
        if (!isBossHpShow[bossI]) {
            BossHP[bossI].gameObject.SetActive(true);
            // The first time a boss bar is shown, the run progress bar is hidden.
            playerRunProgress.gameObject.SetActive(false);
            isBossHpShow[bossI] = true;
        }
        bossHpIma[bossI].fillAmount = bossHpMultiple;
    }
    #endregion

    #region 技能释放
    /// <summary>
    /// 释放技能
    /// </summary>
    public void SetReleaseSkills(GameObject _listener, object _args, params object[] _params) {
        // The button index comes from Awake's registration. The call is ignored while that button
        // is cooling down or the player is already in the Skill state.
        int i = (int)_params[0];
        if (skillIsInCD[i] != 0 || Player.self.curStateType == Player.StateEnum.Skill) {
            return;
        }
        if (Player.self.SetControlSkill(i)) {//可以释放技能
            // Cooldown starts only if the player accepted the skill.
            skillIsInCD[i] = _skillCD[i];
            skillCDTmImage[i].fillAmount = 1;
            // Voice index: 0 for button 0 or weapon 0, otherwise i + (w - 1) * 2. This matches
            // getSkillCD's _Skills indexes; for example, w = 2 and i = 2 gives 4, and getSkillCD
            // also reads _Skills[4].
            int useSkillI = (int)Data.self._savePlayers[Data.self.curPlayerI].weaponI;
            int skillAudioI = 0;//0普攻
            if (useSkillI <= 0) {
                if (i == 0) {
                    skillAudioI = 0;
                }
            } else {
                if (i != 0) {
                    skillAudioI = i + (useSkillI - 1) * 2;
                } else {
                    skillAudioI = i;
                }
            }
            // A null clip plays nothing and leaves music volume handling untouched.
            if (UiMgr.Self.skillAudios[Data.self.curPlayerI].audioClips[skillAudioI] != null) {
                Data.self.SetPlayEffectAC(UiMgr.Self.skillAudios[Data.self.curPlayerI].audioClips[skillAudioI]);
                bgRefreshPlay = UiMgr.Self.skillAudios[Data.self.curPlayerI].audioClips[skillAudioI].length;
                bgAudioPuase = true;
            }
        }
        // Runs even when the skill was rejected, so a tap still counts toward the Skill1 tutorial
        // check.
        UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Skill1);
    }
    #endregion

    #region 召唤
    /// <summary>
    /// 召唤
    /// </summary>
    private void setPetSkill(GameObject _listener, object _args, params object[] _params) {
        // Three paths: the free first summon, a recommendation panel when no pet is owned, or a
        // summon once the pet cooldown is 0.
        petSkillEffect.gameObject.SetActive(false);
        UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Pet);
        if (IsFirstSetPetSkill) {//免费使用召唤兽
            IsFirstSetPetSkill = false;
            Data.self.SetPlaySpeakAC(UiMgr.Self.petAudioClip[Data.self.curPetI]);
            Pet.self.SetSkill();
        } else {
            if (Data.self.savePetI < 0) {//没有拥有召唤兽
                UiMgr.Self.recommdItemPanel.showRecommdItem(Data.self.savePetLevels.Length - 1);
            } else {//已购买召唤兽
                if (petSkillInCd <= 0) {
                    petSkillInCd = Pet.self.skill.SkillCd;
                    Data.self.SetPlaySpeakAC(UiMgr.Self.petAudioClip[Data.self.curPetI]);
                    Pet.self.SetSkill();
                }
            }
        }
    }

    #endregion

    #region 技能CD

    /// <summary>
    /// Weapon 0 uses _Skills[0] only. Weapon w uses _Skills[0], [2w - 1] and [2w]; for example, w =
    /// 3 uses 0, 5 and 6. Each cooldown is floored at minSkillCD, and every remaining time restarts
    /// at 0.
    /// </summary>
    private void getSkillCD() {
        _skillCD.Clear();
        skillIsInCD.Clear();
        int t = 0;
        if (curWeaponI == 0) {
            t = 1;
        } else {
            t = 3;
        }
        Skill[] skillList = new Skill[t];
        skillList[0] = Data.self.players[curPlayerI]._Skills[0];
        if (curWeaponI != 0) {
            skillList[1] = Data.self.players[curPlayerI]._Skills[2 * curWeaponI - 1];
            skillList[2] = Data.self.players[curPlayerI]._Skills[2 * curWeaponI];
        }
        for (int i = 0; i < skillList.Length; i++) {//计算技能CD
            if (skillList[i].SkillCd < minSkillCD) {//使用冷却时间，限定最小时间minSkillCD
                _skillCD.Add(minSkillCD);
            } else {
                _skillCD.Add(skillList[i].SkillCd);
            }
            skillIsInCD.Add(0);
        }
    }
    /// <summary>
    /// Time left counts down per frame and is shown truncated, so 2.7 shows "2".
    /// </summary>
    private void showSkillCD() {
        for (int i = 0; i < skillIsInCD.Count; i++) {//单独技能按钮
            if (skillIsInCD[i] > 0) {
                skillIsInCD[i] -= Tool.deltaTime;
                skillsCdTexts[i].text = ((int)skillIsInCD[i]).ToString();
            } else if (skillIsInCD[i] <= 0) {
                skillIsInCD[i] = 0;
                skillsCdTexts[i].text = string.Empty;
            }
            // The cover fill is remaining / total, for example 3 of 6 s gives 0.5. A button with a
            // disabled (locked) listener stays fully covered.
            tempFillAmount = EventTriggerListener.Get(skillBtn[i].gameObject).enabled ? skillIsInCD[i] / _skillCD[i] : 1;
            if (skillCDTmImage[i].fillAmount != tempFillAmount) {
                skillCDTmImage[i].fillAmount = tempFillAmount;
            }
        }
        // The pet cooldown only ticks while a pet is current. Its fill uses the live pet's skill
        // cooldown as the total.
        if (Data.self.curPetI >= 0) {//召唤兽cd
            if (petSkillInCd > 0) {
                petSkillInCd -= Tool.deltaTime;
                petSkillCdText.text = ((int)petSkillInCd).ToString();
            } else {
                petSkillInCd = 0;
                petSkillCdText.text = string.Empty;
            }
            if (Pet.self != null) {
                tempFillAmount = petSkillInCd / Pet.self.skill.SkillCd;
            }
            if (tempFillAmount != petSkillCDTmImage.fillAmount) {
                petSkillCDTmImage.fillAmount = EventTriggerListener.Get(petSkillBtn).enabled ? tempFillAmount : 1;
            }
        }
        //飞行技能CD
        if (FlySkillInCd > 0) {
            FlySkillInCd -= Tool.deltaTime;
            flySkillCdText.text = ((int)FlySkillInCd).ToString();
        } else {
            FlySkillInCd = 0;
            flySkillCdText.text = string.Empty;
        }
        // The fly skill's total cooldown is _Skills[7] of the current player, the same value
        // setFlySkill starts from.
        tempFillAmount = FlySkillInCd / Data.self.players[Data.self.curPlayerI]._Skills[7].SkillCd;
        if (tempFillAmount != FlySkillCDImage.fillAmount) {
            FlySkillCDImage.fillAmount = tempFillAmount;
        }
    }

    /// <summary>
    /// 重置技能CD时间
    /// </summary>
    public void reSetSkillCd() {
        // Clears remaining times but keeps the full cooldown values.
        for (int i = 0; i < skillIsInCD.Count; i++) {
            skillIsInCD[i] = 0;
        }
    }
    #endregion

    #region 暂停Ui事件
    /// <summary>
    /// 暂停
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    private void stopGame(GameObject _listener, object _args, params object[] _params) {
        // Ignored before skill 0 is unlocked or after death. Held input is released first so
        // nothing stays pressed while time is paused.
        if (!Data.self.saveIsSkills[0] || Player.self.curStateType == Player.StateEnum.Dead) {
            return;
        }
        SetJoySticMove();
        SetRunAttackMove();
        SetAttackMove();
        stopPanel.gameObject.SetActive(true);
        TimeScale.SetPause(true);
        Data.self.bgAS.Pause();
        Data.self.speakAS.Stop();
        // For this build type, a platform object is also paused when it exists.
        if (Data.self.buildType == BuildType.BaiDu && BaiduInit.self != null) {
            BaiduInit.self.Pause();
        }
    }

    /// <summary>
    /// 继续
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    private void continueGame(GameObject _listener, object _args, params object[] _params) {
        // The tween is set to ignore time scale and loops three times at 1 s each, matching the
        // 3-2-1 labels set in SetCountDown.
        stopPanel.gameObject.SetActive(false);
        CountDownTF.gameObject.SetActive(true);
        CountDownText.localScale = Vector3.one;
        CountDownText.GetComponent<Text>().text = "3";
        CountDownText.DOScale(Vector3.one * 0.1f, 1f).SetLoops(3, LoopType.Restart).SetUpdate(true);
        StartCoroutine(SetCountDown());
    }
    private IEnumerator SetCountDown() {
        // Unscaled time is used because TimeScale is still paused. Each loop waits until the next
        // whole second since the start, then time and music resume.
        float IntervalTime = Tool.unscaledTime;
        while (Tool.unscaledTime - IntervalTime < 1) {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "2";
        while (Tool.unscaledTime - IntervalTime >= 1 && Tool.unscaledTime - IntervalTime < 2) {
            yield return null;
        }
        CountDownText.GetComponent<Text>().text = "1";
        while (Tool.unscaledTime - IntervalTime >= 2 && Tool.unscaledTime - IntervalTime < 3) {
            yield return null;
        }
        CountDownTF.gameObject.SetActive(false);
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        TimeScale.SetPause(false);
        Data.self.bgAS.Play();
        // The speak source replays only if the start-run line had time left.
        if (speakRapTm > 0) {
            Data.self.speakAS.Play();
        }
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    private void reStartGame(GameObject _listener, object _args, params object[] _params) {
        stopPanel.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        StartCoroutine(StartReStartGame());
    }

    /// <summary>
    /// Ends the run, hides pooled objects and reloads the chapter. Toggling the panel off and on
    /// runs OnDisable then OnEnable, which resets all HUD state.
    /// </summary>
    IEnumerator StartReStartGame() {
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        yield return ChapterMgr.self.SetLoadMainChapter(Data.self.curChapterI);
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 退出
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    private void exitGame(GameObject _listener, object _args, params object[] _params) {
        // Time stays paused; Sure or Canel resumes it.
        stopPanel.gameObject.SetActive(false);
        surePanel.gameObject.SetActive(true);
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
    }
    private void Sure(GameObject _listener, object _args, params object[] _params) {
        surePanel.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        StartCoroutine(StartGoBackCapter());
    }

    /// <summary>
    /// Hides the confirmation and resumes time.
    /// </summary>
    private void Canel(GameObject _listener, object _args, params object[] _params) {
        surePanel.gameObject.SetActive(false);
        TimeScale.SetPause(false);
    }

    /// <summary>
    /// Marks the game over and clears pools, then waits for the load panel to finish loading
    /// "Clear" before hiding this panel and opening role select with UI music.
    /// </summary>
    IEnumerator StartGoBackCapter() {
        Data.self.isGameOver = true;
        Data.self.objectPool.SetHideAll();
        Data.self.uiPool.SetHideAll();
        UiMgr.Self.loadPanel.gameObject.SetActive(true);
        Coroutine LoadCoroutine = StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene("Clear"));
        yield return LoadCoroutine;
        gameObject.SetActive(false);
        UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
        Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
    }

    /// <summary>
    /// Available only once savePassChapterI is 2 or more. It flips and saves saveIsLeftHand, using
    /// the same image and ChangeHand mapping as initAllComponent.
    /// </summary>
    private void setBtnLeft(GameObject _listener, object _args, params object[] _params) {
        if (Data.self.savePassChapterI < 2) {//没有通过冒险3关
            return;
        }
        if (Data.self.saveIsLeftHand) {
            Data.self.saveIsLeftHand = false;
            Data.self.SetSaveData();
            btnSwitchIma[0].gameObject.SetActive(true);
            btnSwitchIma[1].gameObject.SetActive(false);
            ChangeHand(true);
        } else {
            Data.self.saveIsLeftHand = true;
            Data.self.SetSaveData();
            btnSwitchIma[0].gameObject.SetActive(false);
            btnSwitchIma[1].gameObject.SetActive(true);
            ChangeHand(false);
        }
    }
    #endregion

    /// <summary>
    /// Releases the joystick by sending a pointer-up with no event data, but only when it is active
    /// in the hierarchy.
    /// </summary>
    public void SetJoySticMove() {
        if (joystick.gameObject.activeInHierarchy) {
            joystick.OnPointerUp(null);
        }
    }

    public void SetRunAttackMove() {
        isRunAttack = false;
    }

    public void SetAttackMove() {
        isAttack = false;
    }

    #region 头目过场展示

    /// <summary>
    /// Distance along z from the map start point to the player.
    /// </summary>
    public float GetPlayerRunDistance() {
        return Player.self.myTF.position.z - playerRunProgress.MapStartPointTF.position.z;
    }

    /// <summary>
    /// 显示杀死头目的过场
    /// </summary>
    public void SetShowKillBoss() {
        // Disables pause and runs the game at half speed, then restores normal speed after the
        // 1-unit delay given to Tool.SetCoroutine.
        SetStopBtn(false);
        TimeScale.SetNormalTimeScale(0.5f);
        Tool.SetCoroutine(this, () => {
            TimeScale.SetNormalTimeScale(1f);
        }, 1f, false);
    }

    /// <summary>
    /// 显示boss出现过场
    /// </summary>
    public void SetShowBossCome() {
        // Releases all held input, shows the boss banner, and re-enables pause when it hides after
        // 1.5.
        SetStopBtn(false);
        SetJoySticMove();
        SetRunAttackMove();
        SetAttackMove();
        BossComeTF.gameObject.SetActive(true);
        Tool.SetCoroutine(this, () => {
            SetStopBtn(true);
            BossComeTF.gameObject.SetActive(false);
        }, 1.5f, false);
    }

    /// <summary>
    /// 显示随机召唤兽遮罩
    /// </summary>
    /// <param name="isShow"></param>
    public void showPetMask(bool isShow) {
        petMaskTF.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 显示是否进度条
    /// </summary>
    /// <param name="isRunProgress"></param>
    public void SetShowProgress(bool isRunProgress) {
        playerRunProgress.gameObject.SetActive(isRunProgress);
    }
    #endregion
    /// <summary>
    /// Ignored in the ShowRobot state; otherwise fires only when the fly cooldown has run out and
    /// restarts it.
    /// </summary>
    public void setFlySkill() {
        if (Player.self.curStateType == Player.StateEnum.ShowRobot) {
            return;
        }
        if (FlySkillInCd <= 0) {
            FlySkillInCd = Data.self.players[Data.self.curPlayerI]._Skills[7].SkillCd;
            Player.self.setFlySkill();
        }
    }

    public void showBossWarning(bool isShow) {
        BossSkillWarning.gameObject.SetActive(isShow);
    }
    #region 限时武器
    /// <summary>
    /// If an unowned weapon is found, the trial limits are set on the pick-up panel and a notice is
    /// shown. If not, players 1, 2 and 3 each open their own panel, and player 3 also logs the page
    /// jump.
    /// </summary>
    public void PickUpWeapon(int PlayerId, int WeaponI, WeaponTrg.limitType LimitType, int limitNum, int bossindex) {
        GetValue();
        PickUpPlayerI = PlayerId;
        PickUpWeaponI = GetUnHaveWeaponI(WeaponI);
        if (PickUpWeaponI != -1) {
            UiMgr.Self.pickUpPanel.setFreeUseWeaponLimit(LimitType, limitNum, bossindex);
            UiMgr.Self.pickUpPanel.SetTemUse(PickUpPlayerI, PickUpWeaponI);
            StartCoroutine(showFreeWeaponText(PickUpPlayerI, PickUpWeaponI));
        } else {
            if (PlayerId == 1) {
                UiMgr.Self.xcPanel.OpenPanel(false);
            } else if (PlayerId == 2) {
                UiMgr.Self.xgPanel.OpenPanel(false);
            } else if (PlayerId == 3) {
                PageLog p = new PageLog();
                p.type = 2;
                p.OriPage = "游戏界面";
                p.GoalPage = "果宝战神合成界面";
                p.remark = UiMgr.Self.uId;
                Logment.self.setPageGoto(p);
                UiMgr.Self.gbPanel.gameObject.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Checks the current player's weapons, not PlayerId's. It returns WeaponI if unowned;
    /// otherwise it scans from the highest index down to 1, skipping WeaponI and owned weapons. For
    /// example, with weapons 0 to 3, a request for owned 2 and owned 3 returns 1 if 1 is unowned,
    /// else -1.
    /// </summary>
    private int GetUnHaveWeaponI(int WeaponI) {
        int PlayerI = Data.self.curPlayerI;
        if (!Data.self._savePlayers[PlayerI].saveWeapons[WeaponI].isHave) {
            return WeaponI;
        }
        else {
            for (int i = Data.self._savePlayers[PlayerI].saveWeapons.Length - 1; i > 0; i--) {
                if (WeaponI == i || Data.self._savePlayers[PlayerI].saveWeapons[i].isHave) {
                    continue;
                } else {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Builds the notice from the weapon's display name and shows it for 3 s.
    /// </summary>
    IEnumerator showFreeWeaponText(int PickUpPlayerI, int PickUpWeaponI) {
        string str = UiMgr.Self.weaponSelectPanel.weaponInfo.Names[PickUpPlayerI].nameStr[PickUpWeaponI].ToString() + "，免费试用。";
        freeWeaponTextTF.GetComponent<Text>().text = str;
        freeWeaponTextTF.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        freeWeaponTextTF.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-reads the equipped weapon, then rebuilds sprites and cooldowns, which also clears running
    /// cooldowns. A free use arms the trial timer except in chapter 0 with nothing passed.
    /// </summary>
    public void ChangeWeapon(bool IsFreeUse) {
        GetValue();
        //修改技能
        SetSkillSprite();
        getSkillCD();
        if (IsFreeUse) {
            if (Data.self.curChapterI > 0 || Data.self.savePassChapterI >= 0) {
                IsUsePickUpWeapon = true;
            }
            if (TemGameMode == GameMode.Attack) {//头目战
                SetSkillBtnEffect(true);
                Tool.SetCoroutine(this, () => {
                    SetSkillBtnEffect(false);
                }, 1, false);
            }
        }
    }

    /// <summary>
    /// Starts at index 1, so button 0 never gets the highlight animation.
    /// </summary>
    private void SetSkillBtnEffect(bool IsAnimatorEnable) {
        for (int i = 1; i < SkillBtnParents.Length; i++) {
            SkillBtnParents[i].GetComponent<Animator>().enabled = IsAnimatorEnable;
            if (IsAnimatorEnable) {
                SkillBtnParents[i].GetComponent<Animator>().Play(0);
            }
        }
    }

    /// <summary>
    /// Only TimeLimit copies limitNum into FreeUseTime. The boss HP value is reset to 100 for a new
    /// trial.
    /// </summary>
    public void setFreeUseWeaponLimit(WeaponTrg.limitType limitType, int limitNum, int bossindex) {
        this.limitType = limitType;
        this.limitNum = limitNum;
        if (this.limitType == WeaponTrg.limitType.TimeLimit) {
            FreeUseTime = limitNum;
        }
        limit_bossIndex = bossindex;
        limit_bossHpMultiple = 100;
    }

    /// <summary>
    /// The boss limit ends when HP fraction × 100 falls below limitNum; for example, 0.25 gives 25,
    /// which ends a limit of 30. Any other limit type counts FreeUseTime down each frame.
    /// </summary>
    private void checkFreeUseWeapon() {
        if (IsUsePickUpWeapon) {
            bool IsEnd = false;//使用时间是否结束
            if (limitType == WeaponTrg.limitType.TimeLimit) {
                FreeUseTime -= Tool.deltaTime;
                if (FreeUseTime <= 0) {
                    IsEnd = true;
                }
            } else {
                if ((limit_bossHpMultiple * 100) < limitNum) {
                    IsEnd = true;
                }
            }
            if (IsEnd) {
                IsUsePickUpWeapon = false;
                // On expiry, either the buy panel opens for the trial weapon, or the old weapon is
                // restored and the weapon button is offered if it is not already showing.
                if (UiMgr.Self.isShowBuyAfterUse) {//显示购买
                    UiMgr.Self.pickUpPanel.OpenPickUp(PickUpPlayerI, PickUpWeaponI, true);
                } else {
                    if (Player.self != null) {
                        Data.self._savePlayers[Data.self.curPlayerI].weaponI = OldWeaponI;
                        Data.self.SetSaveData();
                        Player.self.SetWeapon(OldWeaponI, Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[OldWeaponI].weaponLevel, Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[OldWeaponI].weaponStageI);
                        Player.self.SetState(Player.StateEnum.Move);
                        ChangeWeapon(false);
                    }
                    if (!WeaponBtn.gameObject.activeSelf) {
                        WeaponBtn.SetPlayerIandWeaponI(PickUpPlayerI, PickUpWeaponI);
                    }
                }
            }
        }
    }
    #endregion
    #region 游戏失败操作
    /// <summary>
    /// Releases held input and pauses time and music under the fail panel.
    /// </summary>
    public void OpenGameFail() {
        SetJoySticMove();
        SetRunAttackMove();
        SetAttackMove();
        gameFail.gameObject.SetActive(true);
        TimeScale.SetPause(true);
        Data.self.bgAS.Pause();
        Data.self.speakAS.Stop();
    }
    /// <summary>
    /// Below max level, the player goes to role select; at max level, to weapon select. Both log
    /// the page jump and switch to UI music.
    /// </summary>
    public void BecomeStrong() {
        int PlayerI = Data.self.curPlayerI;
        if (Data.self._savePlayers[PlayerI].level < UiMgr.Self.PlayerProperty[PlayerI].RoleMaxlevel) {
            PageLog p = new PageLog();
            p.type = 2;
            p.OriPage = "失败界面";
            p.GoalPage = "人物选择";
            p.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(p);
            UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(PlayerI);
        } else {
            PageLog p = new PageLog();
            p.type = 2;
            p.OriPage = "失败界面";
            p.GoalPage = "武器选择";
            p.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(p);
            UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
            UiMgr.Self.weaponSelectPanel.moveWeapon.ShowWeapon((int)Data.self._savePlayers[Data.self.curPlayerI].weaponI);
        }
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
    }
    /// <summary>
    /// 重新进入游戏
    /// </summary>
    public void TryAgain() {
        // Unpauses, then reloads the chapter through StartReStartGame.
        gameFail.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        StartCoroutine(StartReStartGame());
    }
    /// <summary>
    /// Unpauses and returns to role select through StartGoBackCapter.
    /// </summary>
    public void CloseGameFail() {
        TimeScale.SetPause(false);
        gameFail.gameObject.SetActive(false);
        StartCoroutine(StartGoBackCapter());
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
    }
    #endregion
    public void ShowChuChang(bool isShow) {
        chuChang.gameObject.SetActive(isShow);
    }

    #region 瓶子
    private void AddBottle() {
        Data.self.bottleNum++;
        ShowBottleNum();
    }

    private void ShowBottleNum() {
        // Displays the count as "*" followed by the number, for example "*3".
        bottleNum.text = string.Format("*{0}", Data.self.bottleNum);
    }

    /// <summary>
    /// Does nothing with zero bottles. Otherwise it spends one and heals by addHPPercent.
    /// </summary>
    private void UseBottle(GameObject _listener, object _args, params object[] _params) {
        if (Data.self.bottleNum <= 0) {
            return;
        }
        Data.self.bottleNum--;
        ShowBottleNum();
        Player.self.SetRecoverHp(addHPPercent);
    }


    /// <summary>
    /// 获得瓶子
    /// </summary>
    /// <param name="pos">瓶子的位置</param>
    public void ShowBottleUI(Vector3 pos) {
        // Spawns a pooled bottle that shrinks to 0.4 scale while flying to the bottle button over
        // 0.8 s. The count goes up only on arrival, and the object is then recycled.
        GameObject bottle = Data.self.uiPool.SetSpawn(bottlePrefab, pos, Quaternion.identity, null, true);
        bottle.transform.localScale = Vector3.one;
        bottle.transform.DOScale(Vector3.one * 0.4f, 0.8f);
        bottle.transform.DOMove(bottleObj.transform.position, 0.8f).OnComplete(() => {
            AddBottle();
            Pool.SetRecycleOrDestroy(bottle);
        });
    }
    #endregion
    #region 游戏暂停
    /// <summary>
    /// 解决基于 Unity 的应用在运行过程中转换到后台，然后在切换回应用后暂停按钮无效的问题
    /// </summary>
    /// <param name="pause"></param>
    private void OnApplicationPause(bool pause) {
        // When the app goes to the background while not already paused and the stop button is
        // visible, the pause menu opens. stopGame's own checks still apply.
        if (!TimeScale.GetCurIsPause() && pause && StopBtn.activeInHierarchy) {
            stopGame(null, null);
        }
    }
    #endregion
    /// <summary>
    /// Pair of sprites for a weapon's two extra skill buttons.
    /// </summary>
    [Serializable]
    public class WeaponSkillSprite {
        public Sprite FirstSkillSprite;
        public Sprite SecondSkillSprite;
    }

    /// <summary>
    /// Sprites for one character: the default skill, then one WeaponSkillSprite per weapon from
    /// weapon 1 upward.
    /// </summary>
    [Serializable]
    public class PlayerSkillSprite {
        public Sprite DefaultSprite;
        public WeaponSkillSprite[] weaponSkillSprite;
    }
}

}
