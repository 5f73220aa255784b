// The chapter part of the scene: the chapter strip (one button per chapter, with stars and progress dots), the game
// panel's controls, the death and win screens' parts, and the chapter map (a trial weapon, then a room with one enemy).
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneData
{
    /// <summary>
    /// Lays out what the panels need before they wake. Their fields that index children or table
    /// entries by position get those children and entries here. It also builds one enemy prefab and
    /// one map, and gives every main chapter that same map.
    /// </summary>
    static partial void SetChapter(UiMgr ui, Data data)
    {
        // 选关：每章一个子物体 capBtn(Num/数字, boss/Image)、Star/三颗星、Progress/进度点
        CapterPanel.Capter capter = ui.CapterPanelTF.capterTF;
        // The strip gets one entry per element of data.saveMissions. Entry c is a RectTransform
        // named "Chapter" + c under capterRTF, so an empty array gives an empty strip.
        for (int c = 0; c < data.saveMissions.Length; c++)
        {
            Transform ch = LoadUIScene.Child(capter.capterRTF, "Chapter" + c, true).transform;
            GameObject btn = LoadUIScene.Child(ch, "capBtn", true);
            btn.AddComponent<Image>();
            btn.AddComponent<Button>();
            // Each button gets two digit images, Num/0 and Num/1, and each entry gets three stars
            // and three progress dots, all indexed from 0.
            for (int d = 0; d < 2; d++) Path(btn.transform, "Num/" + d).gameObject.AddComponent<Image>();
            Path(btn.transform, "boss").gameObject.AddComponent<RawImage>();
            Path(btn.transform, "boss/Image");
            for (int s = 0; s < 3; s++) Path(ch, "Star/" + s).gameObject.AddComponent<Image>();
            for (int p = 0; p < 3; p++) Path(ch, "Progress/" + p).gameObject.AddComponent<Image>();
        }
        // Both sprite tables hold two blank sprites each. Assets makes each one with Activator, so
        // indexes 0 and 1 never hold null.
        capter.stars = (Sprite[])LoadUIScene.Assets(typeof(Sprite), 2);
        capter.capterSprite = (Sprite[])LoadUIScene.Assets(typeof(Sprite), 2);
        capter.capterFaRTF.gameObject.AddComponent<ScrollRect>();
        Hide(capter.fingerTipTF, ui.CapterPanelTF.bossChapter, ui.CapterPanelTF.showProgress);

        // 游戏界面：跑动键（跑攻、跳、飞）、攻击键与三个技能键，按下/抬起由场景的事件绑定
        GamePanel.GamePanel gp = ui.gamePanel;
        // Each of the three groups gets a PanelMove whose only target is the group itself, with
        // start and end both at zero, so moving it leaves it in place. The cast needs a
        // RectTransform; Make gives one to any Transform field it fills, because it builds them
        // with Child(owner, name, true).
        foreach (Transform t in new[] { gp.RunTF, gp.AttackTF, gp.FlyTF })
        {
            PanelMove move = t.gameObject.AddComponent<PanelMove>();
            move.travelTF = new[] { (RectTransform)t };
            move.initV3 = move.endV3 = new[] { Vector3.zero };
        }
        // Hold ties the press and release events to the panel's down/up methods. Tap below only
        // ties a click.
        Hold(Path(gp.RunTF, "runAttack"), gp.RunAttackDown, gp.RunAttackUp);
        Hold(Path(gp.AttackTF, "attack"), gp.AttackDown, gp.AttackUp);
        Tap(Path(gp.RunTF, "jump"), gp.SetRunJump);
        Tap(Path(gp.FlyTF, "fly"), gp.setFlySkill);
        // All four skill arrays are sized 3 and share the index i. Slot i is "skill" + i under
        // skillParent, with an Animator, a child "btn", a cooldown image "btn/cd" and a cooldown
        // text.
        gp.SkillBtnParents = new Transform[3];
        gp.skillBtn = new GameObject[3];
        gp.skillCDTmImage = new Image[3];
        gp.skillsCdTexts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            gp.SkillBtnParents[i] = Path(gp.skillParent, "skill" + i);
            gp.SkillBtnParents[i].gameObject.AddComponent<Animator>();
            gp.skillBtn[i] = Path(gp.SkillBtnParents[i], "btn").gameObject;
            gp.skillBtn[i].AddComponent<Image>();
            gp.skillCDTmImage[i] = Path(gp.skillBtn[i].transform, "cd").gameObject.AddComponent<Image>();
            gp.skillsCdTexts[i] = TextChild(gp.skillBtn[i].transform, "cdText");
        }
        // skillParent is moved under AttackTF once its children exist. Passing false keeps their
        // local layout, and the skill buttons are now hidden along with AttackTF when the Hide
        // call below deactivates it.
        gp.skillParent.SetParent(gp.AttackTF, false);
        // Builds four player entries with three weapon entries each, and every slot gets its own
        // blank Sprite. A nested array left null here would reach Fill, which only makes arrays of
        // length 0 or 10.
        gp.playerSkillSprite = new GamePanel.GamePanel.PlayerSkillSprite[4];
        for (int p = 0; p < 4; p++)
        {
            gp.playerSkillSprite[p] = new GamePanel.GamePanel.PlayerSkillSprite { DefaultSprite = new Sprite(), weaponSkillSprite = new GamePanel.GamePanel.WeaponSkillSprite[3] };
            for (int w = 0; w < 3; w++) gp.playerSkillSprite[p].weaponSkillSprite[w] = new GamePanel.GamePanel.WeaponSkillSprite { FirstSkillSprite = new Sprite(), SecondSkillSprite = new Sprite() };
        }
        // Images names children prefix + index. The switch gets hand0 and hand1, and the combo
        // counter gets num0 to num2.
        gp.btnSwitchIma = Images(gp.setBtnDir.transform, "hand", 2);
        gp.ComboNumImage = Images(gp.ComboNumObj.transform, "num", 3);
        gp.ComboNumObj.AddComponent<Animator>();
        // BossHP and bossHpIma point at the same two objects, BossHP0 and BossHP1, so slot i of
        // each refers to the same bar.
        gp.BossHP = new Transform[2];
        gp.bossHpIma = Images(gp.transform, "BossHP", 2);
        for (int i = 0; i < 2; i++) gp.BossHP[i] = gp.bossHpIma[i].transform;
        gp.petSkillBtn.AddComponent<Image>();
        gp.Box.gameObject.AddComponent<Animator>();
        Path(gp.BoxAward, "CoinDrop");
        // Box and its text are reparented under BoxAward, so they show and hide with it.
        gp.Box.SetParent(gp.BoxAward, false);
        gp.BoxAwardText.transform.SetParent(gp.BoxAward, false);
        Path(gp.DropedWeapon, "0");
        Path(gp.DropedWeapon, "1");
        gp.DropedWeapon.gameObject.AddComponent<DoScaleMove>();
        gp.DropedWeapon.gameObject.AddComponent<DoRotate>();
        Path(gp.Tip, "0");
        TextChild(gp.Tip, "1");
        gp.chuChang.guoBaos = new[] { Path(gp.chuChang.transform, "0"), Path(gp.chuChang.transform, "1"), Path(gp.chuChang.transform, "2") };
        gp.chuChang.yanchishijian = 1;
        gp.taskShow.finishTFs = new[] { Path(gp.taskShow.transform, "win"), Path(gp.taskShow.transform, "noRevive"), Path(gp.taskShow.transform, "combo") };
        // The stop and confirm buttons are moved into their own panels, so activating a panel
        // shows its buttons and nothing else.
        gp.stopPanel.gameObject.SetActive(false);
        foreach (GameObject b in new[] { gp.continueObj, gp.restart, gp.exit }) b.transform.SetParent(gp.stopPanel, false);
        foreach (GameObject b in new[] { gp.sureObj, gp.canelObj }) b.transform.SetParent(gp.surePanel, false);
        Tap(Path(gp.gameFail, "tryAgain"), gp.TryAgain);
        Tap(Path(gp.gameFail, "close"), gp.CloseGameFail);
        Tap(Path(gp.gameFail, "strong"), gp.BecomeStrong);
        gp.freeWeaponTextTF.gameObject.AddComponent<Text>();
        gp.CountDownText.gameObject.AddComponent<Text>();
        gp.CountDownText.SetParent(gp.CountDownTF, false);
        gp.bottleNum.transform.SetParent(gp.bottleObj.transform, false);
        // The bottle prefab sits under the inactive Prefabs root, so it never runs until a copy is
        // made.
        gp.bottlePrefab = LoadUIScene.Prefab("UIBottle", typeof(RectTransform));
        // Fill is given depth 1, so the nesting is counted toward Make's limit, which stops
        // creating components past depth 6.
        LoadUIScene.Fill(data.bottleObj.AddComponent<BottleDrop>(), data.bottleObj.transform, 1);
        data.bottleObj.AddComponent<TrailRenderer>();
        // Hide deactivates the GameObject of every listed component, so each of these starts
        // hidden.
        Hide(gp.AttackTF, gp.FlyTF, gp.stopPanel, gp.surePanel, gp.gameFail, gp.CarnegeTF, gp.BoxAward, gp.SkillUnLockTF, gp.BossComeTF,
            gp.petMaskTF, gp.BossSkillWarning, gp.DropedWeapon, gp.Tip, gp.setStartRunIma, gp.setStartAttackIma, gp.CountDownTF,
            gp.freeWeaponTextTF, gp.chuChang, gp.WeaponBtn, gp.bgTF, gp.vipReliveIma, gp.petSkillEffect);
        // 技能冷却：主角每个技能5秒；每个技能一招，打前方的敌人
        foreach (Player player in data.players)
            foreach (Skill skill in player._Skills)
            {
                // Every skill of every hero is given a 5 second cooldown and a single step from
                // SkillStep. The step replaces whatever SkillSteps held before.
                skill.SkillCd = 5;
                SkillStep(skill);
            }

        // 召唤键：出战的宠物放技能（宠物的动作在body上），给主角回血，冷却20秒；没有宠物时推荐购买
        foreach (Pet pet in data.pets)
        {
            // An Animator is looked for anywhere under the pet, inactive children included. Only
            // when none exists is a "body" child with one added.
            if (pet.GetComponentsInChildren<Animator>(true).Length == 0) LoadUIScene.Child(pet.transform, "body").AddComponent<Animator>();
            // The pet's skill object is deactivated before its old component is destroyed. The
            // AssistantSkill added in its place therefore doesn't wake until the object is turned
            // on. Its fields are set first, and Fill then fills only what is still null.
            GameObject go = pet.skill.gameObject;
            go.SetActive(false);
            Object.Destroy(pet.skill);
            AssistantSkill heal = go.AddComponent<AssistantSkill>();
            heal.selfType = AssistantSkill.SelfType.Pet;
            heal.skillType = AssistantSkill.SkillType.RecoverHpWithMultiple;
            heal.baseNum = 0.2f;
            heal.addNumWithLevel = 0.02f;
            heal.SkillCd = 20;
            LoadUIScene.Fill(heal, go.transform, 1);
            pet.skill = heal;
        }
        // The pet skill strings and the recommended-item Pet0 to Pet4 children both have five
        // entries, one per pet index.
        gp.petSkill = new string[5];
        ui.recommdItemPanel.Pets = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            gp.petSkill[i] = "召唤宠物" + i + "助战";
            ui.recommdItemPanel.Pets[i] = Path(ui.recommdItemPanel.transform, "Pet" + i).gameObject;
        }
        // Four audio sets are built, each with seven blank clips.
        ui.skillAudios = new UiMgr.SkillAudio[4];
        for (int p = 0; p < 4; p++) ui.skillAudios[p] = new UiMgr.SkillAudio { audioClips = (AudioClip[])LoadUIScene.Assets(typeof(AudioClip), 7) };
        Hide(ui.dialogueTF);

        // 死亡：复活面板与限时复活礼包
        DeadTop dead = ui.deadTop;
        // Reviving costs 10 diamonds. The limited gift below has seven level children, level0 to
        // level6.
        dead.deadPanel.reLiveCostDiamond = 10;
        dead.deadGift.levels = new GameObject[7];
        for (int i = 0; i < 7; i++) dead.deadGift.levels[i] = Path(dead.deadGift.transform, "level" + i).gameObject;
        Hold(Path(dead.deadGift.transform, "btn"), dead.deadGift.PointerDown, dead.deadGift.PointerUp);
        Hide(dead.deadPanel, dead.deadGift);

        // 关卡地图：路上一把试用武器，终点一个攻击房间（一波一个敌人，两扇门）
        GameObject enemyObj = LoadUIScene.Prefab("Enemy0", typeof(Rigidbody), typeof(CapsuleCollider));
        // The enemy prefab stays under the inactive Prefabs root. Only copies of it run, and each
        // copy brings its body Animator, NormalEnemy and EnemyAnim with it.
        enemyObj.layer = LayerMask.NameToLayer("Enemy");
        LoadUIScene.Child(enemyObj.transform, "body").AddComponent<Animator>();
        NormalEnemy enemy = enemyObj.AddComponent<NormalEnemy>();
        enemy._Levels = new Enemy.Level[10];
        // Enemy level i has 300 + 100 * i max HP, so level 0 has 300 and level 9 has 1200. Every
        // level drops 2 coins.
        for (int i = 0; i < 10; i++) enemy._Levels[i] = new Enemy.Level { maxHp = 300 + 100 * i, coinNum = 2 };
        // The enemy has one normal attack. Its empty KnifeLightTFs array is non-null, so Fill
        // keeps it.
        enemy.NormalAttacks = new[] { new NormalEnemy.AttackClass { multiple = 1, attackBase = 100, attackAddWithLevel = 20, Distance = 1, FireWithAima = 0.5f, KnifeLightTFs = new Transform[0] } };
        enemy.WalkSpeed = 2;
        enemy.AttackCD = 1;
        enemy.AttackDistance = 2;
        enemy.MaxSearchTargetDistance = 3;
        enemy.MinSearchTargetDistance = 1;
        enemy.RetreatDistance = 2;
        enemy.SeriousInjuryForceZ = enemy.SeriousInjuryForceY = 10;
        enemy.MinMoveSelectCd = 1;
        enemy.MaxMoveSelectCd = 2;
        // Fill comes after the explicit values because it skips every value-type field and every
        // reference that is already set. It only fills what was left null.
        LoadUIScene.Fill(enemy, enemyObj.transform, 1);
        // EnemyAnim is added last, so that when a copy wakes it finds the NormalEnemy and the body
        // Animator already there.
        enemyObj.AddComponent<EnemyAnim>();
        data.GoldCoinObj.AddComponent<BoxCollider>().isTrigger = true;
        // The camera object under UiMgr's "MainCamera" child gets the "MainCamera" tag. That tag
        // is what Unity's Camera.main looks for.
        ui.transform.Find("MainCamera").GetComponent<CameraMgr>().thisCamera.gameObject.tag = "MainCamera";

        // A single Map prefab is shared by every main chapter. Its positions are in local z: the
        // weapon trigger is at 4 and the room at 10.
        Transform map = LoadUIScene.Prefab("Map").transform;
        WeaponTrg trg = Path(map, "WeaponTrg").gameObject.AddComponent<WeaponTrg>();
        trg.transform.localPosition = new Vector3(0, 0, 4);
        trg.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        trg.weaponI = 1;
        trg.limitNum = 30;
        SceneModePoint room = Path(map, "Room").gameObject.AddComponent<SceneModePoint>();
        room.transform.localPosition = new Vector3(0, 0, 10);
        room.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        room.isEndAttackRoom = true;
        room.enemyCreateType = SceneModePoint.EnemyCreatType.Wavs;
        room.DoorMoveLocalY = 3;
        // Door positions are relative to the room, so door 0 sits at map z 6 and door 1 at map z
        // 18. The spawn point at room z 3 sits at map z 13.
        room.DoorTFs = new[] { Path(room.transform, "Door0"), Path(room.transform, "Door1") };
        room.DoorTFs[0].localPosition = new Vector3(0, 0, -4);
        room.DoorTFs[1].localPosition = new Vector3(0, 0, 8);
        room.SpawnPointParentTF = Path(room.transform, "SpawnPoints");
        Path(room.SpawnPointParentTF, "0").gameObject.AddComponent<SpawnPoint>().transform.localPosition = new Vector3(0, 0, 3);
        // The map has one wave with one enemy and an empty boss array. Because the boss array is
        // non-null, the Fill that follows leaves it alone.
        room.waves = new[] { new SceneModePoint.Wave { Enemys = new[] { new SceneModePoint.EnemyClass { Obj = enemyObj, Num = 1 } }, BossEnemys = new SceneModePoint.BossClass[0] } };
        LoadUIScene.Fill(room, room.transform, 1);
        // Every main chapter gets the same map object. Index 6 is the seventh chapter.
        ChapterMgr.Chapter[] chapters = ui.transform.Find("ChapterMgr").GetComponent<ChapterMgr>().mainChapters;
        foreach (ChapterMgr.Chapter chapter in chapters) chapter.mapObj = map.gameObject;
        chapters[6].chapterType = ChapterMgr.ChapterType.LimitTime;   // 第7章限时12秒
        chapters[6].limitTime = 12;

        // 胜利：星星、宝箱、礼包按钮、返回与下一关
        Transform win = ui.GameWinPanelTF.transform;
        // The star display gets three children, 0 to 2, in display order.
        WinPanel.ShowStars stars = Path(win, "stars").gameObject.AddComponent<WinPanel.ShowStars>();
        stars.StarTFs = new[] { Path(stars.transform, "0"), Path(stars.transform, "1"), Path(stars.transform, "2") };
        LoadUIScene.Fill(Path(win, "box").gameObject.AddComponent<WinPanel.Box>(), Path(win, "box"), 1);
        Path(win, "box/BoxTF").gameObject.AddComponent<Animator>();
        WinPanel.BagsCtl bags = Path(win, "bags").gameObject.AddComponent<WinPanel.BagsCtl>();
        LoadUIScene.Fill(bags, bags.transform, 1);
        PackBtn<XCBtn>(bags.xcTF);
        PackBtn<XGBtn>(bags.xgTF);
        SG_PET_Bags sgPet = Path(win, "sg_petbags").gameObject.AddComponent<SG_PET_Bags>();
        LoadUIScene.Fill(sgPet, sgPet.transform, 1);
        // The win panel's bag set and the one on the death panel get the same two buttons.
        foreach (SG_PET_Bags b in new[] { sgPet, dead.deadPanel.sg_petbagTF })
        {
            PackBtn<SGBtn>(b.sgbtnTF);
            PackBtn<PetBagBtn>(b.petbtnTF);
        }
        // The back and next children are placed on the win panel and given nothing more.
        Path(win, "back");
        Path(win, "next");
    }

    // 敌人的动画控制器：状态切换时播放同名动作（每种动作只有0号）
    public class EnemyAnim : MonoBehaviour
    {
        /// <summary>
        /// The cached NormalEnemy, the Animator found in the children, and the last state that was
        /// played.
        /// </summary>
        NormalEnemy enemy;
        Animator anim;
        NormalEnemy.StateEnum last;

        /// <summary>
        /// Both lookups run once, on the copy that wakes. The Animator is the "body" child added to
        /// the prefab.
        /// </summary>
        void Awake()
        {
            enemy = GetComponent<NormalEnemy>();
            anim = GetComponentInChildren<Animator>();
        }

        void OnEnable()
        {
            // Storing -1 makes the first LateUpdate after every enable play the current state.
            // Without it, a state equal to the one stored before disabling would not be played
            // again.
            last = (NormalEnemy.StateEnum)(-1);
        }

        void LateUpdate()
        {
            // Nothing is played while the state stays the same. A change plays once, and the
            // stored state is updated.
            if (enemy.curStateEnum == last) return;
            last = enemy.curStateEnum;
            string n = last.ToString();
            // Attack, Hurt and Skill states play their name with "0" added, so Hurt becomes
            // "Hurt0". Every other state plays its own name unchanged.
            anim.Play(last == NormalEnemy.StateEnum.Attack || last == NormalEnemy.StateEnum.Hurt || last == NormalEnemy.StateEnum.Skill ? n + "0" : n);
        }
    }

    // 技能的一招：动作开始时打开，动作过半关闭；打中4米内前方的敌人一次
    static void SkillStep(Skill skill)
    {
        // The step is an inactive "step" child of the skill. Its RangeAttackSkill hits at distance
        // 4 with base 120.
        GameObject go = LoadUIScene.Child(skill.transform, "step");
        go.SetActive(false);
        RangeAttackSkill hit = go.AddComponent<RangeAttackSkill>();
        hit.selfType = RangeAttackSkill.SelfType.Player;
        hit.Distance = 4;
        hit.attackBase = 120;
        hit.loopAtt = new RangeAttackSkill.LoopAtt();
        // The step is shown on its own and hides itself at HideWithAnim 0.5, through the skill's
        // step handling.
        skill.SkillSteps = new[] { new Skill.SkillStep { HideWithAnim = 0.5f, isAutoHide = true, skillStepTF = go.transform } };
    }

    /// <summary>
    /// Hide turns off each component's GameObject, not just the component.
    /// </summary>
    static void Hide(params Component[] cs)
    {
        foreach (Component c in cs) c.gameObject.SetActive(false);
    }

    /// <summary>
    /// Images makes n children named name + i, each with an Image, and returns them in index order.
    /// </summary>
    static Image[] Images(Transform parent, string name, int n)
    {
        var a = new Image[n];
        for (int i = 0; i < n; i++) a[i] = Path(parent, name + i).gameObject.AddComponent<Image>();
        return a;
    }

    // 场景里绑在按钮上的方法：点击，或按下/抬起
    static void Tap(Transform t, UnityEngine.Events.UnityAction call)
    {
        // Tap adds a new Button every time it is called, so each transform should get Tap only
        // once.
        t.gameObject.AddComponent<Button>().onClick.AddListener(call);
    }

    /// <summary>
    /// Hold's handlers ignore their three arguments and only call down on press and up on release.
    /// </summary>
    static void Hold(Transform t, System.Action down, System.Action up)
    {
        EventTriggerListener l = t.gameObject.AddComponent<EventTriggerListener>();
        l.SetEventHandle(EnumTouchEventType.OnDown, (g, a, p) => down());
        l.SetEventHandle(EnumTouchEventType.OnUp, (g, a, p) => up());
    }
}
