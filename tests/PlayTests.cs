/*
 * Tests drive the game end to end through UI clicks and stepped engine time. ChapterPlay writes a
 * temporary tab-separated save, starts the game from it and clicks through start, role and weapon
 * selection to the chapter list. It then enters a chapter and polls until the hero can run. Each
 * PlayTests case starts from such a save, then sets fields on the shared singletons (Data.self,
 * Player.self, UiMgr.Self) or adds components to scene objects before advancing time with
 * EngineHost.Wait or Step. Each case asserts the resulting state and ends with Game.NoErrors.
 * WaitFor is the shared polling helper, and a timeout in it fails the test.
 */
using DG.Tweening;
using System.IO;
using UnityEngine;
using Xunit;
using static ChapterPlay;

// 进关卡：存档、点到选关、进章节（场景：每章路上一把试用武器，终点一个房间里一个敌人）
public static class ChapterPlay
{
    // 已通关到第 passChapterI 章的存档（可再加几个整数存档项）
    public static void StartPassed(int passChapterI, params string[] more)
    {
        // Each call gets a fresh temporary file, so saves from earlier tests never leak into this
        // one.
        string path = Path.GetTempFileName();
        // A save entry is one line of name, type letter and value, separated by tabs; for example,
        // passChapterI 3 gives "PassChapterI\ti\t3".
        File.WriteAllText(path, "PassChapterI\ti\t" + passChapterI + "\n");
        // Extra entries are written with spaces for readability, so "PetI i 0" becomes
        // "PetI\ti\t0". Every space is replaced, so a name or value containing a space would split
        // into extra fields.
        foreach (string m in more) File.AppendAllText(path, m.Replace(' ', '\t') + "\n");
        Game.Start(path);
    }

    // 开始 → 选人 → 选武器 → 选关
    public static void OpenChapters()
    {
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Game.Click(UiMgr.Self.roleSelectPanel.next.transform);
        // The weapon panel is clicked only when it is active, so the helper works whether or not
        // that panel appears after role selection.
        if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf) Game.Click(UiMgr.Self.weaponSelectPanel.next.transform);
        // One second of engine time passes before callers look up chapter buttons.
        EngineHost.Wait(1);
    }

    public static Transform Chapter(int chapterI)
    {
        // Chapter buttons are found by child index, so chapterI is zero-based: Chapter(4) is the
        // fifth chapter, as the win test's comments count it.
        return UiMgr.Self.CapterPanelTF.capterTF.capterRTF.GetChild(chapterI).Find("capBtn");
    }

    // 进入一章，等主角出场（开场、展示、对话之后可以跑动）
    public static void Enter(int chapterI)
    {
        OpenChapters();
        Game.Click(Chapter(chapterI));
        // The hero must exist, be alive and be in Move within 5 seconds, which covers the opening,
        // the showcase and the dialogue.
        WaitFor(() => Player.self != null && Player.self.curHp > 0 && Player.self.curStateType == Player.StateEnum.Move, 5);
    }

    public static void WaitFor(System.Func<bool> done, float seconds)
    {
        // The condition is checked before each half-second wait and the loop stops as soon as it
        // holds; 5 seconds allows at most 10 waits.
        for (float t = 0; t < seconds && !done(); t += 0.5f) EngineHost.Wait(0.5f);
        // The condition is evaluated once more, so the test fails here when it is still false
        // after the time runs out.
        Assert.True(done());
    }
}

// 关卡：跑图、攻击房间、胜利、死亡复活
public class PlayTests
{
    /// <summary>
    /// Prefix shared by every game-panel path clicked below.
    /// </summary>
    const string Game0 = "UiMgr/Canvas/gamePanel/";

    [Fact]
    public void HeroRunsPicksTrialWeaponClearsTheRoomAndWins()
    {
        StartPassed(3);
        // Set after the save has loaded and before entering the chapter, so exactly one potion is
        // available.
        Data.self.bottleNum = 1;
        Enter(3);

        // 跑动中碰到试用武器：换上1号武器，展示一下再跑；跳
        WaitFor(() => (int)Data.self._savePlayers[0].weaponI == 1, 3);
        // Picking up the trial weapon shows up as the first saved player's weaponI becoming 1.
        // Right after the pickup, the hero must be in the ShowRobot showcase state.
        Assert.Equal(Player.StateEnum.ShowRobot, Player.self.curStateType);
        WaitFor(() => Player.self.curStateType == Player.StateEnum.Move, 2);
        Game.Click(Game0 + "RunTF/jump");
        Assert.Equal(Player.StateEnum.Jump, Player.self.curStateType);

        // 暂停：时间停住，继续后倒数3秒
        Game.Click(Game0 + "StopBtn");
        Assert.True(UiMgr.Self.gamePanel.stopPanel.gameObject.activeSelf);
        float z = Player.self.myTF.position.z;
        EngineHost.Wait(1);
        // An unchanged z after one second shows the hero did not move while paused.
        Assert.Equal(z, Player.self.myTF.position.z);
        Game.Click(Game0 + "stopPanel/continueObj");
        // The 3.5-second wait covers the 3-second countdown with half a second of margin.
        EngineHost.Wait(3.5f);
        Assert.Equal(1, Time.timeScale);

        // 进入攻击房间：停下，刷出满血的敌人，敌人来打主角
        WaitFor(() => Data.self.curAttackModeEnemyNum == 1, 5);
        // A single spawned enemy switches the game mode from running to Attack.
        Assert.Equal(GameMode.Attack, Data.self.curGameMode);
        NormalEnemy enemy = Data.self.curAttackModeEnemyBionts[0].GetComponent<NormalEnemy>();
        Assert.False(enemy.isDead);
        // 1100 is taken as the hero's full hp here and in the potion check below.
        WaitFor(() => Player.self.curHp < 1100, 10);

        // 药水回复两成血
        int hp = Player.self.curHp;
        Game.Click(Game0 + "bottleObj");
        Assert.Equal(0, (int)Data.self.bottleNum);
        // The potion adds 220, which is 20% of 1100, capped at full. For example, hp 1000 gives
        // min(1100, 1220) = 1100.
        Assert.Equal(System.Math.Min(1100, hp + 220), Player.self.curHp);

        // 按住攻击键打死敌人：击杀、连击、金币飞向主角被捡起
        GameObject attack = Game.Find(Game0 + "AttackTF/attack");
        // The attack button stays held from Press until Release, so attacks repeat until the enemy
        // is dead.
        EngineHost.Press(attack);
        WaitFor(() => enemy.isDead, 10);
        EngineHost.Release(attack);
        Assert.Equal(1, Data.self.curKillEnemyNum);
        Assert.True(Data.self.curMaxComboNum >= 2);
        // The kill drops six coins, and each must reach the hero within 5 seconds.
        WaitFor(() => Data.self.curCoinGetNum == 6, 5);

        // 房间清空即终点：胜利，打开胜利界面
        Assert.True(Data.self.isGameWin);
        WaitFor(() => UiMgr.Self.GameWinPanelTF.gameObject.activeSelf, 3);
        Assert.Equal(Player.StateEnum.Win, Player.self.curStateType);
        Game.NoErrors();
    }

    // 技能键、召唤键（宠物放技能时暂停1.5秒）、左右手切换、暂停里退出
    [Fact]
    public void SkillPetHandAndExitControls()
    {
        // The two extra save entries give the player a pet, which the pet skill button needs.
        StartPassed(3, "PetI i 0", "PetLevels0 i 1");
        Enter(3);
        Game.Click(Game0 + "setBtnDir");
        // One click on setBtnDir must store 1 under IsLeftHand.
        Assert.Equal(1, PlayerPrefs.GetInt("IsLeftHand"));
        WaitFor(() => Data.self.curAttackModeEnemyNum == 1, 5);
        // Skills become usable 5 seconds after the room fills, so this waits before pressing one.
        EngineHost.Wait(5);

        Game.Click(UiMgr.Self.gamePanel.skillBtn[0].transform);
        Assert.Equal(Player.StateEnum.Skill, Player.self.curStateType);
        // skillIsInCD[0] above zero shows the first skill's cooldown started.
        Assert.True(UiMgr.Self.gamePanel.skillIsInCD[0] > 0);

        Game.Click(UiMgr.Self.gamePanel.petSkillBtn.transform);
        Assert.Equal(0, Time.timeScale);
        // Two seconds cover the 1.5-second freeze that the pet skill causes.
        EngineHost.Wait(2);
        Assert.Equal(1, Time.timeScale);

        Game.Click(Game0 + "StopBtn");
        Game.Click(Game0 + "stopPanel/exit");
        // Exiting needs the confirmation panel's sure button after the pause panel's exit button.
        Game.Click(Game0 + "surePanel/sureObj");
        EngineHost.Wait(1);
        Assert.False(UiMgr.Self.gamePanel.gameObject.activeSelf);
        Assert.True(UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
        // Time must run again after leaving from the pause panel.
        Assert.Equal(1, Time.timeScale);
        Game.NoErrors();
    }

    // 只用技能：召唤宠物给挨了打的主角回血（冷却20秒后第二次和第一次一样多，技能用完即关）；
    // 主角的技能（进房5秒后可用）每招都打掉一截血，把600血的敌人打死，房间通关
    [Fact]
    public void PetSkillHealsAndSkillsAloneKillTheEnemy()
    {
        // Passed chapter 8 and a level-29 hero, with a pet; the test then enters chapter index 9.
        StartPassed(8, "PetI i 0", "PetLevels0 i 1", "Player0Level i 29");
        Enter(9);
        WaitFor(() => Data.self.curAttackModeEnemyNum == 1, 5);
        NormalEnemy enemy = Data.self.curAttackModeEnemyBionts[0].GetComponent<NormalEnemy>();
        // curHp is non-public on NormalEnemy, so it is read by reflection.
        var curHp = typeof(NormalEnemy).GetField("curHp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        // heal stays 0 until the first pet skill has been measured.
        int hp = (int)curHp.GetValue(enemy), heal = 0;
        Assert.Equal(600, hp);
        GamePanel.GamePanel gp = UiMgr.Self.gamePanel;
        // The hero must first lose hp below 3000, so the pet heal has something to restore.
        WaitFor(() => Player.self.curHp < 3000, 20);
        // The pet skill is used twice to compare both heals. Three skill presses in between and
        // after must take the enemy from 600 hp to dead.
        foreach (GameObject btn in new[] { gp.petSkillBtn, gp.skillBtn[0], gp.skillBtn[1], gp.petSkillBtn, gp.skillBtn[0] })
        {
            if (btn == gp.petSkillBtn)
            {
                // An empty cooldown text means the pet skill is ready; 21 seconds covers its
                // 20-second cooldown.
                WaitFor(() => gp.petSkillCdText.text == "", 21);
                int before = Player.self.curHp;
                Game.Click(btn.transform);
                // The test steps up to 40 frames, stopping as soon as hp rises above the value
                // before the click.
                for (int f = 0; f < 40 && Player.self.curHp <= before; f++) EngineHost.Step();
                // The first heal is recorded; the second must equal it exactly.
                if (heal == 0) heal = Player.self.curHp - before;
                Assert.True(heal > 0);
                Assert.Equal(heal, Player.self.curHp - before);
                Assert.False(Pet.self.skill.gameObject.activeSelf);
                continue;
            }
            Game.Click(btn.transform);
            EngineHost.Wait(3);
            Assert.True((int)curHp.GetValue(enemy) < hp);
            // hp is updated so that each later skill must lower the enemy's hp further.
            hp = (int)curHp.GetValue(enemy);
        }
        Assert.True(enemy.isDead);
        Assert.Equal(1, Data.self.curKillEnemyNum);
        WaitFor(() => UiMgr.Self.GameWinPanelTF.gameObject.activeSelf, 5);
        Game.NoErrors();
    }

    // 技能两招交叠（第二招在第一招该收起前开始）：两招都到时收起，技能关闭，主角回到移动
    [Fact]
    public void SkillWithOverlappingStepsHidesBothAndEnds()
    {
        StartPassed(3);
        Enter(3);
        WaitFor(() => Data.self.curAttackModeEnemyNum == 1, 5);
        // Skills become usable 5 seconds after the room fills.
        EngineHost.Wait(5);
        Skill skill = Player.self._Skills[0];
        Transform second = LoadUIScene.Child(skill.transform, "step1").transform;
        second.gameObject.SetActive(false);
        // The steps are replaced with the original first step plus one on child "step1". The new
        // step starts at 0.2 and auto-hides at 0.7, so it overlaps the first step.
        skill.SkillSteps = new[] { skill.SkillSteps[0], new Skill.SkillStep { StartWithAnim = 0.2f, HideWithAnim = 0.7f, isAutoHide = true, skillStepTF = second } };
        Game.Click(UiMgr.Self.gamePanel.skillBtn[0].transform);
        // Two seconds is enough for both steps to reach their hide time.
        EngineHost.Wait(2);
        Assert.False(skill.SkillSteps[0].skillStepTF.gameObject.activeSelf);
        Assert.False(skill.gameObject.activeSelf);
        Assert.Equal(Player.StateEnum.Move, Player.self.curStateType);
        Game.NoErrors();
    }

    // 主角身上一段往返移动的技能：技能收起时重力恢复，往返停下
    [Fact]
    public void OneYoyoMoveSkillEndsWithGravityAndStops()
    {
        StartPassed(3);
        Enter(3);
        GameObject go = LoadUIScene.Child(Player.self.myTF, "spawnSkill");
        // The component is added while the object is inactive, so its setup runs only on
        // SetActive(true), after moves is filled.
        go.SetActive(false);
        SpawnSkill skill = go.AddComponent<SpawnSkill>();
        LoadUIScene.Fill(skill, go.transform, 1);
        // One move of 1 unit up over 0.2 seconds, looping back and forth, with 0.5 seconds before
        // the next move.
        skill.moves = new[] { new SpawnSkill.Move { addLocalV3 = Vector3.up, duration = 0.2f, isLoopYoyo = true, nextInterval = 0.5f } };
        go.SetActive(true);
        EngineHost.Wait(1);
        Assert.False(go.activeSelf);
        Assert.True(Player.self.GetComponent<Rigidbody>().useGravity);
        float y = Player.self.myTF.position.y;
        EngineHost.Wait(0.3f);
        // An unchanged y over 0.3 seconds shows the back-and-forth motion has stopped.
        Assert.Equal(y, Player.self.myTF.position.y);
        Game.NoErrors();
    }

    // 敌人放在目标处、贴地的特效：落在主角脚下的地面上，不在敌人脚下
    [Fact]
    public void EnemyEffectAtTheTargetLandsOnTheGroundBelowTheHero()
    {
        StartPassed(3);
        Enter(3);
        WaitFor(() => Data.self.curAttackModeEnemyNum == 1, 5);
        Transform enemy = Data.self.curAttackModeEnemyBionts[0].transform;
        Vector3 hero = Player.self.myTF.position;
        // One ground box is placed a unit below the hero and one a unit below the enemy, both on
        // the scene layer. The effect must choose the one under the hero.
        foreach (Vector3 at in new[] { hero, enemy.position })
        {
            GameObject ground = new GameObject("ground", typeof(BoxCollider));
            ground.layer = Data.self.sceneLayer;
            ground.transform.position = at + -Vector3.up;
        }
        GameObject mark = LoadUIScene.Prefab("Mark");
        GameObject go = LoadUIScene.Child(enemy, "effect");
        go.SetActive(false);
        // The spawned object is placed at the target, which for an enemy is the hero, and snapped
        // to the ground.
        go.AddComponent<ShowSkillEffect>().spawns = new[] { new ShowSkillEffect.Spawn { Objs = new[] { mark }, isOnGround = true, startPoint = ShowSkillEffect.CreatPoint.Target } };
        go.SetActive(true);
        // The spawned copy is found under the object pool by Unity's clone name.
        Vector3 spawned = Data.self.objectPool.transform.Find("Mark(Clone)").position;
        // The failure message prints the actual position.
        Assert.True(Vector3.Distance(hero + -Vector3.up, spawned) < 0.01f, spawned.ToString());
        Game.NoErrors();
    }

    // 特效缩到0再放回（弹出效果）：粒子的大小、速度、重力回到原值
    [Fact]
    public void EffectScaledToZeroAndBackKeepsItsParticles()
    {
        StartPassed(3);
        Enter(3);
        GameObject go = LoadUIScene.Child(Player.self.myTF, "effect");
        // Only gravity is set by the test, so size 1 and speed 5 are the component's own starting
        // values.
        ParticleSystem ps = LoadUIScene.Child(go.transform, "particles").AddComponent<ParticleSystem>();
        ps.gravityModifier = 2;
        go.AddComponent<ParticleAutoScaler>();
        // Two yoyo loops of 0.2 seconds shrink the effect to zero and grow it back within 0.4
        // seconds.
        go.transform.DOScale(Vector3.zero, 0.2f).SetLoops(2, LoopType.Yoyo);
        EngineHost.Wait(1);
        Assert.Equal(1, ps.startSize, 3);
        Assert.Equal(5, ps.startSpeed, 3);
        Assert.Equal(2, ps.gravityModifier, 3);
        Game.NoErrors();
    }

    // 改变目标的位移和旋转：关掉再打开时重新播放
    [Fact]
    public void ChangeTargetReplaysMovesAndRotationsWhenEnabledAgain()
    {
        StartPassed(3);
        Enter(3);
        GameObject go = LoadUIScene.Child(Player.self.myTF, "changeTarget");
        go.SetActive(false);
        ChangeTarget change = go.AddComponent<ChangeTarget>();
        change.TargetTF = LoadUIScene.Child(go.transform, "target").transform;
        // Move 1 unit forward over 0.1 seconds and rotate to 90 degrees on y; no activation
        // entries.
        change._Moves = new[] { new ChangeTarget.Move { AddLocalV3 = Vector3.forward, Duration = 0.1f } };
        change._Rotates = new[] { new ChangeTarget.Rotate { LocalRotateV3 = new Vector3(0, 90, 0) } };
        change._Active = new ChangeTarget.Active[0];
        // The target is reset before each enable, so the second pass passes only if the moves and
        // rotations replay.
        for (int i = 0; i < 2; i++)
        {
            change.TargetTF.localPosition = Vector3.zero;
            change.TargetTF.localEulerAngles = Vector3.zero;
            go.SetActive(true);
            EngineHost.Wait(0.5f);
            Assert.Equal(1, change.TargetTF.localPosition.z, 3);
            Assert.Equal(90, change.TargetTF.localEulerAngles.y, 3);
            go.SetActive(false);
        }
        Game.NoErrors();
    }

    // 每0.5秒伤害一次的持续子弹贴在主角身上：物理步长比一帧短（一帧几步）或长（有的帧没有），都是每周期一下
    // （碰上的那一步只算进入），2秒3下
    [Theory]
    [InlineData(0.02f)]
    [InlineData(0.1f)]
    public void LoopBulletHitsOncePerPeriodWhateverThePhysicsStep(float physicsStep)
    {
        StartPassed(3);
        Enter(3);
        // Covers a physics step shorter than a frame (0.02) and one longer (0.1).
        EngineHost.PhysicsStep = physicsStep;
        GameObject pre = new GameObject("LoopBullet", typeof(Rigidbody));
        // The prefab stays inactive while configured, so the bullet's setup sees the final field
        // values.
        pre.SetActive(false);
        Bullet0 bullet = pre.AddComponent<Bullet0>();
        // The BoxCollider is read from the object, not added by the test, and made a trigger.
        pre.GetComponent<BoxCollider>().isTrigger = true;
        bullet.selfType = Bullet.SelfType.Enemy;
        // One hp per hit makes the hp drop equal the hit count; penetration keeps the bullet alive
        // after hitting.
        bullet.isAttackOneHp = bullet.isPenetrateTarget = true;
        bullet.attackMode = Bullet0.AttackMode.Loop;
        bullet.attackCd = 0.5f;
        int hp = Player.self.curHp;
        // Spawned at the hero's position and parented to the hero, so it stays in contact.
        Data.self.objectPool.SetSpawn(pre, Player.self.myTF.position, Quaternion.identity, Player.self.myTF);
        EngineHost.Wait(2);
        // With a 0.5-second period, the entry step does not count. That leaves hits at about 0.5,
        // 1.0 and 1.5 seconds within the 2 seconds.
        Assert.Equal(3, hp - Player.self.curHp);
        Game.NoErrors();
    }

    // 死掉的敌人（死亡动作放完，死亡特效还在放：四次，每0.5秒一次）不再挨打：不加连击
    [Fact]
    public void DeadEnemyTakesNoHitsWhileItsDeathEffectsPlay()
    {
        StartPassed(3);
        Enter(3);
        WaitFor(() => Data.self.curAttackModeEnemyNum == 1, 5);
        NormalEnemy enemy = Data.self.curAttackModeEnemyBionts[0].GetComponent<NormalEnemy>();
        enemy._Dead.EffectNum = 4;
        enemy._Dead.EffectCD = 0.5f;
        // Four effects 0.5 seconds apart keep the dead enemy visible for about 2 seconds after
        // death.
        enemy._Dead.EffectObj = enemy.TripEffectObj;
        // 99999 damage kills the enemy at once.
        enemy.SetReceiveAttack(99999, Vector3.zero);
        float dead = Time.time;
        WaitFor(() => Time.time - dead >= 1.5f, 5);
        // At 1.5 seconds the death effects are still playing, so the enemy is still active.
        Assert.True(enemy.gameObject.activeSelf);
        int combo = Data.self.curComboNum;
        enemy.SetReceiveAttack(10, Vector3.zero);
        // A hit on the dead enemy must leave the combo unchanged.
        Assert.Equal(combo, Data.self.curComboNum);
        WaitFor(() => !enemy.gameObject.activeSelf, 3);
        Game.NoErrors();
    }

    [Fact]
    public void WinningANewChapterGivesTheBoxStarsAndTheNextChapter()
    {
        // The pack list is written before start and deleted in finally, even if start throws. Flag
        // "1" enables the switches, including the gift button clicked later.
        File.WriteAllText("packs.json", PurchaseTests.PackList("1", "", ""));
        try { StartPassed(3); } finally { File.Delete("packs.json"); }
        Enter(4);
        int coin = (int)Data.self.saveCoin, diamond = (int)Data.self.saveDiamond, food = (int)Data.self.savePetFood;
        // Forces a win without playing the room.
        Player.self.SetWinState();
        EngineHost.Wait(2);
        Assert.True(UiMgr.Self.GameWinPanelTF.gameObject.activeSelf);

        // 宝箱：第5章 100-199金币、1-4钻石、1-2口粮
        Assert.InRange((int)Data.self.saveCoin - coin, 100, 199);
        Assert.InRange((int)Data.self.saveDiamond - diamond, 1, 4);
        Assert.InRange((int)Data.self.savePetFood - food, 1, 2);
        // The coin pref matching the in-memory value shows the reward was saved.
        Assert.Equal((int)Data.self.saveCoin, PlayerPrefs.GetInt("Coin"));

        // 过关、没复活两颗星；通关记录前进到第5章
        Assert.Equal(2, PlayerPrefs.GetInt("Missions4"));
        Assert.Equal(4, PlayerPrefs.GetInt("PassChapterI"));

        // 胜利界面的礼包按钮打开礼包
        Game.Click("UiMgr/Canvas/GameWinPanelTF/bags/xcTF");
        Assert.True(UiMgr.Self.xcPanel.gameObject.activeSelf);
        Game.Click("UiMgr/Canvas/xcPanel/close");

        // 返回选关：第5章两颗星，第6章开启
        Game.Click("UiMgr/Canvas/GameWinPanelTF/back");
        EngineHost.Wait(1);
        Assert.True(UiMgr.Self.CapterPanelTF.gameObject.activeSelf);
        Assert.False(UiMgr.Self.gamePanel.gameObject.activeSelf);
        CapterPanel.Capter capter = UiMgr.Self.CapterPanelTF.capterTF;
        Transform stars = capter.capterRTF.GetChild(4).Find("Star");
        // Child 1 must show stars[1] and child 2 stars[0], so the third star differs from the
        // second, as two stars should look.
        Assert.Same(capter.stars[1], stars.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Same(capter.stars[0], stars.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite);
        Game.Click(Chapter(5));
        // Clicking chapter index 5 opens its boss chapter panel, which shows the chapter is open.
        Assert.True(UiMgr.Self.CapterPanelTF.bossChapter.gameObject.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void HeroKilledByTheEnemyRevivesFreeOnceThenLeaves()
    {
        StartPassed(3);
        Enter(3);
        // The hero is left to die without input, for up to 40 seconds.
        WaitFor(() => UiMgr.Self.deadTop.gameObject.activeSelf, 40);
        Assert.Equal(Player.StateEnum.Dead, Player.self.curStateType);
        Assert.Equal(0, Time.timeScale);
        Assert.True(UiMgr.Self.deadTop.deadPanel.freeTF.gameObject.activeSelf);

        // 第一次免费复活：半血
        Game.Click("UiMgr/Canvas/deadTop/deadPanel/fuhuo");
        EngineHost.Wait(1.5f);
        Assert.False(UiMgr.Self.deadTop.gameObject.activeSelf);
        Assert.Equal(Player.StateEnum.Move, Player.self.curStateType);
        // Half of the 1100 full hp is at most 550.
        Assert.InRange(Player.self.curHp, 1, 550);
        Assert.Equal(1, PlayerPrefs.GetInt("saveIsFirstDead"));

        // 再死：关闭回到选人界面
        WaitFor(() => UiMgr.Self.deadTop.gameObject.activeSelf, 40);
        // After the free revive is used, the free option is hidden.
        Assert.False(UiMgr.Self.deadTop.deadPanel.freeTF.gameObject.activeSelf);
        Game.Click("UiMgr/Canvas/deadTop/deadPanel/close");
        EngineHost.Wait(1);
        // Closing loads the "Clear" scene, which leaves no hero.
        Assert.Equal("Clear", EngineHost.LastSceneLoaded);
        Assert.True(Player.self == null);
        Assert.False(UiMgr.Self.deadTop.gameObject.activeSelf);
        Assert.True(UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
        Game.NoErrors();
    }

    // 限时复活礼包：每按四下亮一格，七格复活；再死不按，每秒少一秒，到0转复活面板
    [Fact]
    public void DeadGiftPressedToAReviveThenCountsDown()
    {
        File.WriteAllText("packs.json", PurchaseTests.PackList("0", "", "", "100_0_5"));
        // The first death and the revive tutorial are marked done in the save, so the gift shows
        // instead.
        try { StartPassed(3, "saveIsFirstDead i 1", "saveIsTeachResurgence i 1"); } finally { File.Delete("packs.json"); }
        Enter(3);
        DeadGift gift = UiMgr.Self.deadTop.deadGift;
        WaitFor(() => gift.gameObject.activeSelf, 40);
        // Four presses light a cell. 27 presses light cells 0 to 5 (24 presses) plus three toward
        // cell 6.
        for (int i = 0; i < 27; i++) Game.Click("UiMgr/Canvas/deadTop/deadGift/btn");
        Assert.True(gift.levels[5].activeSelf);
        Assert.False(gift.levels[6].activeSelf);
        // The 28th press completes the seventh cell and revives the hero.
        Game.Click("UiMgr/Canvas/deadTop/deadGift/btn");
        Assert.False(UiMgr.Self.deadTop.gameObject.activeSelf);
        EngineHost.Wait(1.5f);
        Assert.Equal(Player.StateEnum.Move, Player.self.curStateType);

        // 再死：不按，九秒后到0
        for (int f = 0; f < 800 && !gift.gameObject.activeSelf; f++) EngineHost.Step();
        Assert.Equal("09", gift.Second.text);
        EngineHost.Wait(8.5f);
        Assert.Equal("01", gift.Second.text);
        EngineHost.Wait(1);
        // About 10 seconds after reappearing, the gift has closed and the revive panel shows.
        Assert.False(gift.gameObject.activeSelf);
        Assert.True(UiMgr.Self.deadTop.deadPanel.gameObject.activeSelf);
        Game.NoErrors();
    }

    // 限时章节（第7章12秒）超时：失败界面，再试一次重开本章
    [Fact]
    public void TimedChapterFailsAndTriesAgain()
    {
        StartPassed(6);
        Enter(6);
        // Chapter index 6 is the seventh chapter, with a 12-second limit, so WaitFor gets exactly
        // 12 seconds.
        WaitFor(() => UiMgr.Self.gamePanel.gameFail.gameObject.activeSelf, 12);
        Assert.True(Data.self.isGameOver);
        Assert.Equal(0, Time.timeScale);
        Game.Click(Game0 + "gameFail/tryAgain");
        EngineHost.Wait(1);
        Assert.False(Data.self.isGameOver);
        Assert.Equal(1, Time.timeScale);
        // z 0 shows the hero restarted at the chapter's start.
        Assert.Equal(0, Player.self.myTF.position.z);
        Game.NoErrors();
    }

    // 复活：免费一次（半血）→ 之后花钻石（满血）→ 钻石不够去计费（未支付：不复活）；满级不免费；VIP自动复活一次
    [Theory]
    [InlineData(false, false, false, 20, 0.5f, 20)]
    [InlineData(true, false, false, 20, 1f, 10)]
    [InlineData(true, false, false, 9, 0f, 9)]
    [InlineData(false, true, false, 20, 1f, 10)]
    [InlineData(true, false, true, 0, 1f, 0)]
    public void ReviveCosts(bool firstDeadUsed, bool maxLevel, bool vip, int diamond, float hp, int diamondAfter)
    {
        StartPassed(3);
        Data.self.saveIsFirstDead = firstDeadUsed;
        Data.self.saveIsVip3 = vip;
        Data.self.saveDiamond = diamond;
        // These are set after loading and before entering, so the chapter starts with them.
        if (maxLevel) Data.self._savePlayers[0].level = UiMgr.Self.PlayerProperty[0].RoleMaxlevel;
        Enter(3);
        // Full hp is taken on entry, so 0.5 of 1100 expects 550.
        int full = Player.self.curHp;
        Player.self.SetReceiveAttack(99999, Vector3.zero);
        EngineHost.Wait(1.5f);
        Assert.Equal(!vip, UiMgr.Self.deadTop.gameObject.activeSelf);
        if (!vip) Game.Click("UiMgr/Canvas/deadTop/deadPanel/fuhuo");
        // The second confirmation appears only on some paths and is confirmed when shown.
        if (UiMgr.Self.secondSurePanel.gameObject.activeSelf) Game.Click(SecondSure.self.sure.transform);
        EngineHost.Wait(1.5f);
        Assert.Equal((int)(full * hp), Player.self.curHp);
        Assert.Equal(hp == 0, Player.self.isDead);
        Assert.Equal(hp == 0, UiMgr.Self.deadTop.gameObject.activeSelf);
        Assert.Equal(diamondAfter, (int)Data.self.saveDiamond);
        Game.NoErrors();
    }

    // 星：过关、没复活、最大连击≥20各一颗；只留最好成绩；重玩已通关的章节不改通关记录
    [Theory]
    [InlineData(0, 20, 0, 3, 3)]
    [InlineData(1, 20, 0, 2, 2)]
    [InlineData(0, 19, 0, 2, 2)]
    [InlineData(1, 0, 0, 1, 1)]
    [InlineData(1, 0, 3, 1, 3)]
    public void StarsForWinNoReviveAndCombo(int revives, int maxCombo, int best, int stars, int saved)
    {
        StartPassed(3);
        // Stored best for chapter index 3.
        Data.self.saveMissions[3] = best;
        Enter(3);
        Data.self.curReviveNum = revives;
        Data.self.curMaxComboNum = maxCombo;
        Player.self.SetWinState();
        EngineHost.Wait(2);
        Assert.Equal(stars, UiMgr.Self.gamePanel.taskShow.starNum);
        int shown = 0;
        // Counts active children under the win panel's stars.
        foreach (Transform t in UiMgr.Self.GameWinPanelTF.transform.Find("stars")) if (t.gameObject.activeSelf) shown++;
        Assert.Equal(stars, shown);
        Assert.Equal(saved, PlayerPrefs.GetInt("Missions3"));
        // Replaying chapter 3 leaves the pass record at 3 and shows no new chapter.
        Assert.Equal(3, (int)Data.self.savePassChapterI);
        Assert.False(Data.self.saveIsShowNewChapter);
        Game.NoErrors();
    }
}
