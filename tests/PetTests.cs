/*
 * Drives the pet screen by clicks, as a player would. Each test starts a fresh save through
 * Game.Start, writes the wanted coins, food, diamonds or pet levels straight into Data.self, and
 * reaches the pet panel through OpenPets. Results are read back both from Data.self and from the
 * PlayerPrefs keys the game saves, such as PetLevels0 and PetI. Costs follow the rule in the
 * comment above the theory, and each row there is a hand-worked case of it.
 */
using com.joym.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class PetTests
{
    /// <summary>
    /// Prefix of paths passed to Game.Click, which asserts that the object found is active, so
    /// every click here needs the pet panel shown.
    /// </summary>
    const string Pets = "UiMgr/Canvas/petSelectPanel/";

    // 选人界面的宠物按钮打开宠物界面
    static void OpenPets()
    {
        // Each click is followed by a one-second wait so the panel change has finished before the
        // next path is looked up.
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        EngineHost.Wait(1);
        Game.Click("UiMgr/Canvas/roleSelectPanel/PetBtn");
        EngineHost.Wait(1);
    }

    [Fact]
    public void BuyFeedUpgradeAndEquipPet()
    {
        Game.Start();
        OpenPets();
        Assert.True(UiMgr.Self.petSelectPanel.gameObject.activeSelf);
        Assert.False(UiMgr.Self.roleSelectPanel.gameObject.activeSelf);

        // The unlock click costs a charge, which must succeed, so after it pet 0 is saved at level
        // 1 and saved as the pet in use.
        PaymentJoy.SetNextChargePaid();
        Game.Click(Pets + "petCtlBtn/SummonTF/unLock");
        Assert.Equal(1, (int)Data.self.savePetLevels[0]);
        Assert.Equal(0, PlayerPrefs.GetInt("PetI"));

        // 1级：1200金币+5口粮
        Data.self.saveCoin = 2000;
        // Level 1 costs 1000+200*1 = 1200 coins and 5*1.5^0 = 5 food. That leaves 2000-1200 = 800
        // coins and 0 food, matching the asserts below.
        Data.self.savePetFood = 5;
        Game.Click(Pets + "petCtlBtn/upLevelTF/upgrade");
        Assert.Equal(2, PlayerPrefs.GetInt("PetLevels0"));
        Assert.Equal(800, (int)Data.self.saveCoin);
        Assert.Equal(0, (int)Data.self.savePetFood);

        // 口粮不够：升级框，75钻石升级
        Data.self.saveCoin = 5000;
        // Level 2 needs 1400 coins and 7 food, but food is 0, so the click opens the upgrade
        // panel. Buying there costs 75 diamonds, 100-75 = 25, and the panel closes again.
        Data.self.saveDiamond = 100;
        Game.Click(Pets + "petCtlBtn/upLevelTF/upgrade");
        Game.Click(Pets + "upgradepanel/upgradeBy");
        Assert.Equal(3, PlayerPrefs.GetInt("PetLevels0"));
        Assert.Equal(25, (int)Data.self.saveDiamond);
        Assert.False(UiMgr.Self.petSelectPanel.upgradepanel.gameObject.activeSelf);

        // 没有的宠物不能出战，有的才能
        Game.Click(Pets + "heads/head1");
        // Head 1 becomes the tentative selection, but pet 1 has level 0, so fight leaves the saved
        // pet at 0. Once its level is set to 1, the same click saves PetI 1.
        Game.Click(Pets + "fight");
        Assert.Equal(1, UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum);
        Assert.Equal(0, (int)Data.self.savePetI);
        Data.self.savePetLevels[1] = 1;
        Game.Click(Pets + "fight");
        Assert.Equal(1, PlayerPrefs.GetInt("PetI"));
        Game.NoErrors();
    }

    // 升级花费：金币 1000+200*等级，口粮 5*1.5^(等级-1)；金币先判断，两样都够才扣；15级满级
    [Theory]
    [InlineData(2, 1400, 7, 3, 0, 0, false)]
    [InlineData(2, 1399, 7, 2, 1399, 7, false)]
    [InlineData(2, 1399, 0, 2, 1399, 0, false)]
    [InlineData(2, 1400, 6, 2, 1400, 6, true)]
    [InlineData(14, 3800, 973, 15, 0, 0, false)]
    [InlineData(15, 9999, 9999, 15, 9999, 9999, false)]
    public void PetFoodAndCoinsPayForUpgrade(int level, int coin, int food, int newLevel, int coinLeft, int foodLeft, bool foodPanel)
    {
        // Worked rows. At level 2 the cost is 1400 coins and 5*1.5 = 7.5 food, where 7 is enough
        // and 6 opens the food panel. With 1399 coins nothing changes and no panel opens, even
        // with food short, because coins are checked first. At 14 the cost is 3800 coins and
        // 5*1.5^13 ≈ 973.1, so 973 food suffices. At 15 nothing happens.
        Game.Start();
        Data.self.savePetLevels[0] = level;
        Data.self.saveCoin = coin;
        Data.self.savePetFood = food;
        OpenPets();
        // The control is taken by path so its upgrade button and full-level marker can be reached
        // as fields.
        PetSelect.PetCtlBtn ctl = Game.Find(Pets + "petCtlBtn").GetComponent<PetSelect.PetCtlBtn>();
        Game.Click(ctl.upgrade.transform);
        Assert.Equal(newLevel, (int)Data.self.savePetLevels[0]);
        Assert.Equal(coinLeft, (int)Data.self.saveCoin);
        Assert.Equal(foodLeft, (int)Data.self.savePetFood);
        Assert.Equal(foodPanel, UiMgr.Self.petSelectPanel.upgradepanel.gameObject.activeSelf);
        // The full-level marker shows exactly at 15, including right after the 14 to 15 upgrade.
        Assert.Equal(newLevel == 15, ctl.fullLevelTF.gameObject.activeSelf);
    }

    [Fact]
    public void OneKeyRaisesPetToMaxLevelFor888Diamonds()
    {
        Game.Start();
        Data.self.savePetLevels[0] = 1;
        Data.self.saveDiamond = 900;
        OpenPets();
        Game.Click(Pets + "petCtlBtn/OneKeyTF/oneKey");
        Assert.Equal(15, (int)Data.self.savePetLevels[0]);
        // One-key costs 888 diamonds: 900-888 = 12, and the pet jumps straight from 1 to 15.
        Assert.Equal(12, (int)Data.self.saveDiamond);
    }

    // 新存档：选人界面教玩家点“下一步”，进入第一关后这段教学结束
    [Fact]
    public void TutorialStepsAdvanceAndSaveFlags()
    {
        Game.Start();
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        EngineHost.Wait(1);
        TeachPanel teach = UiMgr.Self.teachPanel;
        Transform next = UiMgr.Self.roleSelectPanel.next.transform;
        Assert.True(teach.gameObject.activeSelf);
        Assert.Equal(TeachPanel.TeachEnum.Start, teach.curTeachEnum);
        // While the tutorial step runs, the role panel's next button is moved under the teach
        // panel. After the chapter starts it is back under the role panel.
        Assert.Same(teach.transform, next.parent);
        Assert.Equal("点击下一步，开始冒险吧！", teach.explainText.text);

        Game.Click(next);
        EngineHost.Wait(3);
        Assert.True(UiMgr.Self.gamePanel.gameObject.activeSelf);
        Assert.Same(UiMgr.Self.roleSelectPanel.transform, next.parent);
        Assert.False(teach.isTeaching);

        // 第一个战斗房间：教普通攻击，按下攻击后教学结束
        for (int i = 0; i < 20 && !teach.isTeaching; i++) EngineHost.Wait(0.5f);
        Assert.Equal(TeachPanel.TeachEnum.NormalAttack, teach.curTeachEnum);
        Assert.True((bool)Data.self.saveIsTeachNormalAttack);
        EventTriggerListener attack = Game.Find("UiMgr/Canvas/teachPanel/attack").GetComponent<EventTriggerListener>();
        // Press and release are sent directly with null event data, one frame apart. The release
        // ends the lesson and returns the attack button under AttackTF.
        attack.OnPointerDown(null);
        EngineHost.Step();
        attack.OnPointerUp(null);
        Assert.False(teach.isTeaching);
        Assert.False(teach.gameObject.activeSelf);
        Assert.Equal("AttackTF", GameObject.Find("UiMgr/Canvas/gamePanel/AttackTF/attack").transform.parent.name);
        Game.NoErrors();
    }

    // 第1关后：先教升级（升级后存下标记），再教去选关
    [Fact]
    public void PlayerUpTeachSavesFlagThenTeachesChapterSelect()
    {
        Game.Start();
        // This is set after Game.Start but before the start click, so the role screen reads it
        // when it opens and picks the player-up lesson.
        Data.self.savePassChapterI = 0;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        EngineHost.Wait(1);
        Assert.Equal(TeachPanel.TeachEnum.PlayerUp, UiMgr.Self.teachPanel.curTeachEnum);
        Game.Click(UiMgr.Self.roleSelectPanel.upgradeBtn.Upgrade.transform);
        Assert.Equal(1, PlayerPrefs.GetInt("saveIsPlayerUp"));
        Assert.Equal(TeachPanel.TeachEnum.SecondCapter, UiMgr.Self.teachPanel.curTeachEnum);
        Assert.Same(UiMgr.Self.teachPanel.transform, UiMgr.Self.roleSelectPanel.next.transform.parent);
    }

    // 选关教学的第二步（点第2章，暂停）时退回选人：同一段教学重新开始，第二步的按钮放回原处、暂停解除
    [Fact]
    public void RestartedTeachPutsBackItsCurrentStage()
    {
        // A save with player-up already done, so the next click runs the chapter-select lesson.
        ChapterPlay.StartPassed(0, "saveIsPlayerUp i 1");
        TeachPanel teach = UiMgr.Self.teachPanel;
        Transform cap = ChapterPlay.Chapter(1), capParent = cap.parent;
        var move = new TeachPanel.TeachMove { TeachTF = cap, OriginalParentTF = capParent };
        // The second stage is replaced by one that moves chapter 1 under the teach panel and
        // pauses the game. The test can then watch that move being undone.
        teach.secondCapterTeachStages = new[] { teach.secondCapterTeachStages[0], new TeachPanel.TeachStage { _teachMoves = new[] { move }, isPause = true } };
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Game.Click(UiMgr.Self.roleSelectPanel.next.transform);
        Assert.Same(teach.transform, cap.parent);
        Game.Click(UiMgr.Self.CapterPanelTF.close.transform);
        EngineHost.Wait(1);
        // Closing the chapter panel restarts the lesson at stage 0. The moved button must be back
        // under its old parent and time scale back to 1.
        Assert.Equal(0, teach.curStageI);
        Assert.Same(capParent, cap.parent);
        Assert.Equal(1, Time.timeScale);
        Game.NoErrors();
    }

    // 旧存档留下的武器解锁动画：播完清掉标记
    [Fact]
    public void WeaponUnlockShowsOnceThenClearsFlag()
    {
        Game.Start();
        Data.self.saveIsWeaponUnlock = true;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        // Set before the start click, the flag shows the unlock animation on the role screen.
        // After 4 s it is hidden and the saved flag is 0.
        Assert.True(UiMgr.Self.roleSelectPanel.WeaponUnlock.gameObject.activeSelf);
        EngineHost.Wait(4);
        Assert.False(UiMgr.Self.roleSelectPanel.WeaponUnlock.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("saveIsWeaponUnlock"));
    }
}
