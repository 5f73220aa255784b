// Hero select, weapon select, VIP and "become stronger", clicked through as a player does.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoleTests
{
    const string Role = "UiMgr/Canvas/roleSelectPanel/";
    const string Weapon = "UiMgr/Canvas/weaponSelectPanel/";

    // a save past the tutorial chapters, on the hero select screen
    static void StartAtRole(int coins = 1000, int diamonds = 20, int level = 1)
    {
        Game.Start();
        // Level, coins and diamonds are written before the start click, so the hero screen opens
        // with that level's cost. The defaults match a new save's 1000 coins and 20 diamonds.
        Data.self._savePlayers[0].level = level;
        Data.self.savePassChapterI = 3;
        Data.self.saveCoin = coins;
        Data.self.saveDiamond = diamonds;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
    }

    static void StartAtWeapon(int level, int coins = 1000, int diamonds = 20)
    {
        StartAtRole(coins, diamonds);
        Data.WeaponProperty w = Data.self._savePlayers[0].saveWeapons[1];
        // level 0 leaves weapon 1 unowned, but Math.Max still keeps its weapon level at 1. Any
        // higher level owns the weapon at that level.
        w.isHave = level > 0;
        w.weaponLevel = Math.Max(level, 1);
        Game.Click(Role + "next");
        Game.Click(Weapon + "weaponImgClick/Btn1");
    }

    static string Text(string path)
    {
        return Game.Find(path).GetComponent<Text>().text;
    }

    [Fact]
    public void HeroUpgradeUnlockAndSkin()
    {
        StartAtRole(diamonds: 320);
        Game.Click(Role + "upgradeBtn/Upgrade");
        Assert.Equal(2, (int)Data.self._savePlayers[0].level);
        // Level 1 to 2 costs 200 + 50 * 1 = 250 coins, so 1000 falls to 750.
        Assert.Equal(750, (int)Data.self.saveCoin);
        Assert.True(UiMgr.Self.upSuccessPanel.gameObject.activeSelf);

        // 进化皮肤：切换后出现进化按钮，300钻石
        Game.Click(Role + "changeSkin/changeBtn");
        Game.Click(Role + "upgradeBtn/evolve");
        Assert.True(Data.self._savePlayers[0].isBuySkin);
        // The evolve skin costs 300 of the 320 diamonds, leaving 20.
        Assert.Equal(20, (int)Data.self.saveDiamond);

        // 未拥有的角色：解锁走计费，未付费不给
        Game.Click(Role + "HeadBtn/Head1");
        Assert.Equal(1, Data.self.curPlayerI);
        Game.Click(Role + "upgradeBtn/Unlock");
        // Hero 1 stays at level 0 because the unlock goes through billing and no charge was marked
        // paid.
        Assert.Equal(0, (int)Data.self._savePlayers[1].level);
        Game.NoErrors();
    }

    // 展示模型的技能两招交叠（第二招在第一招该收起前开始）：两招都到时收起，技能关闭
    [Fact]
    public void ShowModelSkillWithOverlappingStepsCloses()
    {
        StartAtRole();
        UIPlayers hero = UiMgr.Self.roleSelectPanel.movePlayer.mechaParents[0].GetComponentInChildren<UIPlayers>();
        GameObject go = LoadUIScene.Child(hero.transform, "skill");
        go.SetActive(false);
        UISkill skill = go.AddComponent<UISkill>();
        skill.SkillAnimSpeed = new AnimationCurve();
        Transform first = LoadUIScene.Child(go.transform, "step0").transform, second = LoadUIScene.Child(go.transform, "step1").transform;
        first.gameObject.SetActive(false);
        second.gameObject.SetActive(false);
        // step0 hides at 0.5, while step1 starts at 0.2 and hides at 0.7, so the two overlap
        // between 0.2 and 0.5. Both steps auto-hide.
        skill.SkillSteps = new[] { new UISkill.SkillStep { HideWithAnim = 0.5f, isAutoHide = true, skillStepTF = first },
            new UISkill.SkillStep { StartWithAnim = 0.2f, HideWithAnim = 0.7f, isAutoHide = true, skillStepTF = second } };
        hero._Skills = new[] { skill };
        hero.SetControlSkill(0);
        hero.GetComponentInChildren<Animator>().Play("Skill0");   // 动画控制器按SkillI进入技能动作
        // The first check expects both steps active at once, which only the overlapping start and
        // hide values allow.
        EngineHost.Wait(0.3f);
        Assert.True(first.gameObject.activeSelf && second.gameObject.activeSelf);
        EngineHost.Wait(1);
        Assert.False(first.gameObject.activeSelf);
        Assert.False(go.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void WeaponBuyAndUpgrade()
    {
        StartAtWeapon(0, diamonds: 150);
        Assert.Equal(1, (int)Data.self._savePlayers[0].weaponI);
        Game.Click(Weapon + "btnCtl/UnlockBtn/unLock");
        Data.WeaponProperty w = Data.self._savePlayers[0].saveWeapons[1];
        Assert.True(w.isHave);
        // Unlocking weapon 1 costs 100 diamonds, taking 150 to 50. The first upgrade then costs
        // 800 coins, taking 1000 to 200, and reaches stage 1.
        Assert.Equal(50, (int)Data.self.saveDiamond);
        Game.Click(Weapon + "btnCtl/UpgradeBtn/upgrade");
        Assert.Equal(2, (int)w.weaponLevel);
        Assert.Equal(1, (int)w.weaponStageI);
        Assert.Equal(200, (int)Data.self.saveCoin);

        // 上一把的图还在升起时换武器：只有选中的这把升起
        Game.Click(Weapon + "weaponImgClick/Btn2");
        Game.Click(Weapon + "weaponImgClick/Btn1");
        EngineHost.Wait(1);
        Func<int, float> y = i => Game.Find(Weapon + "weaponImgClick/Btn" + i + "/Img").transform.localPosition.y;
        Assert.Equal(y(0), y(2));
        Assert.NotEqual(y(0), y(1));
        Game.NoErrors();
    }

    [Fact]
    public void VipBoughtInTheMall()
    {
        StartAtRole();
        Game.Click("UiMgr/Canvas/TopComponent/ThreeBody/Diamond/ImaBtn");
        Game.Click("UiMgr/Canvas/mallCenter/VIPBtn");
        // Marks the next charge paid; without it, billing answers unpaid.
        com.joym.PaymentSdkV2.PaymentJoy.SetNextChargePaid();
        Game.Click("UiMgr/Canvas/vipPanel/buy");
        Assert.True(Data.self.saveIsVip3);
        // Diamonds go from 20 to 70 once VIP is bought, and the stamina total label shows 40.
        Assert.Equal(70, (int)Data.self.saveDiamond);
        Assert.Equal("/40", Text("UiMgr/Canvas/TopComponent/StrengthTotal"));

        // 战斗中：一次复活，自动战斗可开
        Game.Click("UiMgr/Canvas/mallCenter/close");
        Game.Click(Role + "next");
        Game.Click(Weapon + "next");
        Game.Click("UiMgr/Canvas/CapterPanelTF/capterTF/capterRTF/Chapter3/capBtn");
        EngineHost.Wait(5);
        // After the wait inside chapter 3 the VIP revive count is 1. Clicking NotFight then turns
        // on both the auto-fight flag and the player's auto attack.
        Assert.Equal(1, Data.self.curVipReviveNum);
        Game.Click("UiMgr/Canvas/gamePanel/AutoFight/Children/NotFight/btn");
        Assert.True(UiMgr.Self.IsAutoFight);
        Assert.True(Player.self.isAutoAttack);
    }

    [Fact]
    public void StrongHubRoutesToTheUpgradeScreens()
    {
        StartAtRole();
        Game.Click(Role + "next");
        Game.Click(Weapon + "next");
        Game.Click("UiMgr/Canvas/CapterPanelTF/StrongBtn");
        Game.Click("UiMgr/Canvas/strongPanel/role");
        Assert.True(UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
        Assert.False(UiMgr.Self.strongPanel.gameObject.activeSelf);

        // Each hub button opens its screen and closes the hub, so StrongBtn is clicked again
        // before the next one.
        Game.Click("UiMgr/Canvas/CapterPanelTF/StrongBtn");
        Game.Click("UiMgr/Canvas/strongPanel/weapon");
        Assert.True(UiMgr.Self.weaponSelectPanel.gameObject.activeSelf);
        Game.Click("UiMgr/Canvas/CapterPanelTF/StrongBtn");
        Game.Click("UiMgr/Canvas/strongPanel/pet");
        Assert.True(UiMgr.Self.petSelectPanel.gameObject.activeSelf);
    }

    // 红点：角色未满级，或有已拥有的武器未满5级，或有已拥有的宠物未满级
    [Theory]
    [InlineData(29, 0, 0, true, false, false)]
    [InlineData(30, 4, 0, false, true, false)]
    [InlineData(30, 5, 3, false, false, true)]
    [InlineData(30, 5, 0, false, false, false)]
    public void StrongTipsShowWhatCanStillRise(int heroLevel, int weaponLevel, int petLevel, bool role, bool weapon, bool pet)
    {
        StartAtRole();
        // These values are written after the hero screen has opened. The tips are read only after
        // StrongBtn is clicked on the chapter screen.
        Data.self._savePlayers[0].level = heroLevel;
        Data.self._savePlayers[0].saveWeapons[1].isHave = weaponLevel > 0;
        Data.self._savePlayers[0].saveWeapons[1].weaponLevel = Math.Max(weaponLevel, 1);
        Data.self.savePetLevels[0] = petLevel;
        Game.Click(Role + "next");
        Game.Click(Weapon + "next");
        Game.Click("UiMgr/Canvas/CapterPanelTF/StrongBtn");
        // The button's own tip is on whenever any of the three panel tips is. Hero 29 is below the
        // max of 30 and weapon 4 is below 5; pet level 3 shows a tip while pet level 0 does not.
        Assert.Equal(role || weapon || pet, UiMgr.Self.CapterPanelTF.transform.Find("StrongBtn/strong_tipTF").gameObject.activeSelf);
        Strong.StrongPanel panel = UiMgr.Self.strongPanel;
        Assert.Equal(role, panel.roleUP_tip.gameObject.activeSelf);
        Assert.Equal(weapon, panel.weaponUP_tip.gameObject.activeSelf);
        Assert.Equal(pet, panel.petUP_tip.gameObject.activeSelf);
    }

    // 角色升级：CoinBecomeDiamondLevel(20)级以下金币 200+50*级，以上钻石 10+2*(级-20)；30级满
    [Theory]
    [InlineData(1, 250, 0)]
    [InlineData(19, 1150, 0)]
    [InlineData(20, 0, 10)]
    [InlineData(29, 0, 28)]
    public void HeroUpgradeCostFollowsTheTable(int level, int coins, int diamonds)
    {
        StartAtRole(5000, 100, level);
        // Worked costs: level 19 is 200 + 50 * 19 = 1150 coins, level 20 is 10 + 2 * 0 = 10
        // diamonds, and level 29 is 10 + 2 * 9 = 28. The 5000 coins and 100 diamonds cover every
        // case.
        Assert.Equal(coins > 0 ? coins + "金币" : diamonds + "钻石", Text(Role + "upgradeBtn/NeedText"));
        Game.Click(Role + "upgradeBtn/Upgrade");
        Assert.Equal(level + 1, (int)Data.self._savePlayers[0].level);
        Assert.Equal(5000 - coins, (int)Data.self.saveCoin);
        // The advance flag checked next is on for new levels 20 and 30 in these cases, and off for
        // 2 and 21.
        Assert.Equal(100 - diamonds, (int)Data.self.saveDiamond);
        // 每5级为进阶
        Assert.Equal((level + 1) % 5 == 0, Game.Find("UiMgr/Canvas/upSuccessPanel").transform.Find("adv").gameObject.activeSelf);
        if (level == 29)
        {
            // 29 to 30 is the last rise: after a step the FullLevel marker shows and Upgrade is
            // hidden.
            EngineHost.Step();
            Assert.True(Game.Find(Role + "upgradeBtn/FullLevel").activeSelf);
            Assert.False(UiMgr.Self.roleSelectPanel.upgradeBtn.Upgrade.activeSelf);
        }
    }

    // 武器升级：1级升2级用金币 costs[0]，之后用钻石 costs[级-1]；2、3级一段，4级起二段，5级满
    [Fact]
    public void WeaponUpgradeWalksTheCostTable()
    {
        StartAtWeapon(1, 1000, 200);
        Data.WeaponProperty w = Data.self._savePlayers[0].saveWeapons[1];
        // Expected balances after each rise: the 1 to 2 rise takes 800 coins, then diamonds fall
        // by 30, 50 and 80. Levels 2 and 3 are stage 1, and levels 4 and 5 are stage 2.
        int[] coins = { 200, 200, 200, 200 }, diamonds = { 200, 170, 120, 40 }, stages = { 1, 1, 2, 2 };
        for (int i = 0; i < 4; i++)
        {
            Game.Click(Weapon + "btnCtl/UpgradeBtn/upgrade");
            Assert.Equal(i + 2, (int)w.weaponLevel);
            Assert.Equal(stages[i], (int)w.weaponStageI);
            Assert.Equal(coins[i], (int)Data.self.saveCoin);
            Assert.Equal(diamonds[i], (int)Data.self.saveDiamond);
        }
        // At level 5 the upgrade button is gone from the hierarchy, and FullLevel shows once a
        // step has passed.
        EngineHost.Step();
        Assert.False(UiMgr.Self.weaponSelectPanel.btnCtl.upgrade.activeInHierarchy);
        Assert.True(UiMgr.Self.weaponSelectPanel.btnCtl.FullLevel.gameObject.activeSelf);
    }

    // 一键进阶：钻石为余下各级之和（不含金币那一级），直接到5级二段
    [Theory]
    [InlineData(1, 160)]
    [InlineData(3, 130)]
    public void OneKeyAdvanceCostsTheRestOfTheTable(int level, int cost)
    {
        StartAtWeapon(level, diamonds: 200);
        // The one-key price is the sum of the diamond steps still ahead: from level 1 it is 30 +
        // 50 + 80 = 160, and from level 3 it is 50 + 80 = 130.
        Assert.Equal(cost + "钻石", Text(Weapon + "btnCtl/OneKeyTF/OneKeyMoney"));
        Game.Click(Weapon + "btnCtl/OneKeyTF/oneKey");
        Assert.Equal(5, (int)Data.self._savePlayers[0].saveWeapons[1].weaponLevel);
        Assert.Equal(2, (int)Data.self._savePlayers[0].saveWeapons[1].weaponStageI);
        Assert.Equal(200 - cost, (int)Data.self.saveDiamond);
    }

    static void ReopenRole()
    {
        // Going to the weapon screen and closing it returns to hero select, which the test below
        // relies on to run the daily VIP check again.
        Game.Click(Role + "next");
        Game.Click(Weapon + "close");
    }

    // VIP 每日奖励：选人界面每天一次50钻石；非VIP没有
    [Fact]
    public void VipDailyRewardOncePerDay()
    {
        Game.Start();
        Data.self.savePassChapterI = 3;
        Data.self.saveIsVip3 = true;
        // Yesterday's award day makes today's award due: diamonds go from 20 to 70 and today's day
        // of year is saved.
        Data.self.saveGotVipAwardDay = DateTime.Now.DayOfYear - 1;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Assert.Equal(70, (int)Data.self.saveDiamond);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("saveGotVipAwardDay"));

        ReopenRole();
        Assert.Equal(70, (int)Data.self.saveDiamond);

        // 第二天
        Data.self.saveGotVipAwardDay = DateTime.Now.DayOfYear - 1;
        // Moving the award day back stands for the next day and gives another 50, taking 70 to
        // 120. Once VIP is off, the same change gives nothing.
        ReopenRole();
        Assert.Equal(120, (int)Data.self.saveDiamond);

        Data.self.saveIsVip3 = false;
        Data.self.saveGotVipAwardDay = DateTime.Now.DayOfYear - 1;
        ReopenRole();
        Assert.Equal(120, (int)Data.self.saveDiamond);
    }
}
