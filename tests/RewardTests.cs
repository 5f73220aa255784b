/*
 * Checks the game's rewards by clicking through its UI: the seven-day sign-in, the chapter star
 * boxes, and combining seven fragment kinds into a hero. Each test starts a fresh game and writes
 * Data.self fields to build the save state it needs. It then clicks named UI paths and asserts
 * coins, diamonds, PlayerPrefs keys and which panels are active. Expected balances start from a
 * new save's 1000 coins and 20 diamonds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests
{
    const string Days = "UiMgr/Canvas/seven/getBtns/day";
    const string Boxes = "UiMgr/Canvas/CapterPanelTF/starReward/box";

    static string RewardText { get { return UiMgr.Self.gamerewardPanel.text_rewardTF.GetComponent<Text>().text; } }
    static string Tip { get { return UiMgr.Self.tipPanel.transform.Find("Text").GetComponent<Text>().text; } }

    [Fact]
    public void SevenDaySignInGrantsTodaysReward()
    {
        Game.Start();
        Data.self.savePassChapterI = 1;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        EngineHost.Wait(1);
        Assert.True(UiMgr.Self.seven.gameObject.activeSelf);
        Game.Click(Days + 0);
        // A new save holds 1000 coins, so 2000 here means the day-0 claim added the 1000 that the
        // reward text names.
        Assert.Equal(2000, (int)Data.self.saveCoin);
        Assert.Equal(1, PlayerPrefs.GetInt("saveGotAwardNum"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("saveGotAwardDay"));
        Assert.False(UiMgr.Self.seven.gameObject.activeSelf);
        Assert.True(UiMgr.Self.gamerewardPanel.gameObject.activeSelf);
        Assert.Equal("金币X1000", RewardText);
        Game.NoErrors();
    }

    // 签到面板：还有天没领、且今天没领过（第一天除外）才弹出
    [Theory]
    [InlineData(0, 0, true)]
    [InlineData(1, 0, false)]
    [InlineData(1, 1, true)]
    [InlineData(7, 1, false)]
    public void SignInShowsWhileTodayIsUnclaimed(int got, int daysAgo, bool shown)
    {
        Game.Start();
        Data.self.savePassChapterI = 1;
        // got counts claimed days. With all 7 claimed the panel stays shut even a day later, while
        // with none claimed it opens although the stored day is today.
        Data.self.saveGotAwardNum = got;
        Data.self.saveGotAwardDay = DateTime.Now.DayOfYear - daysAgo;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Assert.Equal(shown, UiMgr.Self.seven.gameObject.activeSelf);
    }

    // 只能领“已领天数”那一天，且和上次领取不是同一天（第一天除外）
    [Theory]
    [InlineData(0, 0, 0, "")]
    [InlineData(1, 1, 1, "")]
    [InlineData(1, 0, 1, "登录日期不足，无法领取")]
    [InlineData(1, 1, 2, "登录日期不足，无法领取")]
    [InlineData(2, 1, 1, "奖励已领取")]
    public void SignInOnlyTodaysDayOnceADay(int got, int daysAgo, int day, string tip)
    {
        Game.Start();
        Data.self.saveGotAwardNum = got;
        Data.self.saveGotAwardDay = DateTime.Now.DayOfYear - daysAgo;
        UiMgr.Self.seven.gameObject.SetActive(true);
        Game.Click(Days + day);
        Assert.Equal(tip == "" ? got + 1 : got, (int)Data.self.saveGotAwardNum);
        // Day 1's reward raises the first pet's level: with got=1, a claim dated yesterday and
        // day=1, savePetLevels[0] goes from 0 to 1. Every refused case leaves it at 0.
        Assert.Equal(tip == "" && day == 1 ? 1 : 0, (int)Data.self.savePetLevels[0]);
        Assert.Equal(tip != "", UiMgr.Self.tipPanel.gameObject.activeSelf);
        if (tip != "") Assert.Equal(tip, Tip);
    }

    static void OpenChapters(int stars)
    {
        // Fills chapters three stars at a time and caps the last one with Math.Min. For example, 6
        // stars sets saveMissions[0] and [1] to 3, 5 stars sets 3 then 2, and 4 stars sets 3 then
        // 1.
        for (int i = 0; stars > 0; i++, stars -= 3) Data.self.saveMissions[i] = Math.Min(3, stars);
        // Sets the MT fragment to 1, the value goSelectChapter itself grants after chapter 1 in
        // the fragment test below.
        Data.self.saveSuiPian[(int)Data.Temp_SP.MT] = 1;
        UiMgr.Self.CapterPanelTF.capterTF.goSelectChapter();
        EngineHost.Step();
    }

    [Fact]
    public void StarBoxGrantsItsRewardOnce()
    {
        Game.Start();
        Data.self.savePassChapterI = 1;
        OpenChapters(6);
        Game.Click(Boxes + 0);
        Assert.Equal(70, (int)Data.self.saveDiamond);
        Assert.Equal(1, PlayerPrefs.GetInt("StarReward0"));
        Assert.Equal("钻石X50", RewardText);
        Game.Click(Boxes + 0);
        Assert.Equal(70, (int)Data.self.saveDiamond);
        Game.NoErrors();
    }

    // 宝箱门槛（5/10/15，25/35/45，60/75/90）；一档三个都领完且星星超过该档（15）才换下一档
    [Theory]
    [InlineData(4, false, 0, 0, 0)]
    [InlineData(5, false, 0, 0, 50)]
    [InlineData(9, false, 1, 0, 0)]
    [InlineData(15, true, 0, 0, 0)]
    [InlineData(24, true, 0, 0, 0)]
    [InlineData(25, true, 0, 5000, 0)]
    public void StarBoxNeedsItsStars(int stars, bool firstTierDone, int box, int coins, int diamonds)
    {
        Game.Start();
        // With the first three boxes marked claimed, boxes 0 to 2 stand for the second tier. There
        // 24 stars earns nothing, and 25 stars earns 5000 coins from box 0.
        for (int i = 0; i < 3; i++) Data.self.saveStarReward[i] = firstTierDone;
        OpenChapters(stars);
        Game.Click(Boxes + box);
        // 9 stars is short of box 1's 10 and 4 stars short of box 0's 5, so both gain nothing.
        Assert.Equal(1000 + coins, (int)Data.self.saveCoin);
        Assert.Equal(20 + diamonds, (int)Data.self.saveDiamond);
    }

    // 过了第1关，选关界面送第一个碎片并打开合体界面；集齐7种碎片合体，解锁第4个角色
    [Fact]
    public void SevenFragmentKindsCombineIntoHero()
    {
        Game.Start();
        Data.self.savePassChapterI = 1;
        UiMgr.Self.CapterPanelTF.capterTF.goSelectChapter();
        Assert.Equal(1, PlayerPrefs.GetInt("SuiPian" + (int)Data.Temp_SP.MT));
        EngineHost.Wait(3);
        Assert.True(UiMgr.Self.gbPanel.gameObject.activeSelf);

        Game.Click("UiMgr/Canvas/gbPanel/suiPianCtrl/sp2");
        Assert.Equal("草莓战宝碎片", UiMgr.Self.spPanel.nameTF.GetComponent<Text>().text);
        Game.Click("UiMgr/Canvas/spPanel/close");
        Game.Click("UiMgr/Canvas/gbPanel/close");
        Game.Click("UiMgr/Canvas/CapterPanelTF/gbzsBtn");
        Assert.True(UiMgr.Self.gbPanel.gameObject.activeSelf);

        for (int i = 0; i < 7; i++) Data.self.saveSuiPian[i] = 1;
        Game.Click("UiMgr/Canvas/gbPanel/combin");
        // A successful combine raises hero 3 from level 0 to 1 and gives it weapon 1. The panel
        // then closes on its own after the wait.
        Assert.Equal(1, (int)Data.self._savePlayers[3].level);
        Assert.True((bool)Data.self._savePlayers[3].saveWeapons[1].isHave);
        EngineHost.Wait(2);
        Assert.False(UiMgr.Self.gbPanel.gameObject.activeSelf);
        Game.NoErrors();
    }

    // 合体要7种碎片各至少一个，同一种多个不算
    [Theory]
    [InlineData(new[] { 1, 1, 1, 1, 1, 1, 0 }, false)]
    [InlineData(new[] { 2, 1, 1, 1, 1, 1, 0 }, false)]
    [InlineData(new[] { 1, 1, 1, 1, 1, 1, 1 }, true)]
    public void CombineNeedsAllSevenKinds(int[] pieces, bool combined)
    {
        Game.Start();
        // The second case holds two of kind 0 but none of kind 6, so a surplus of one kind does
        // not stand in for a missing one.
        for (int i = 0; i < 7; i++) Data.self.saveSuiPian[i] = pieces[i];
        UiMgr.Self.gbPanel.gameObject.SetActive(true);
        Game.Click("UiMgr/Canvas/gbPanel/combin");
        Assert.Equal(combined ? 1 : 0, (int)Data.self._savePlayers[3].level);
        if (!combined) Assert.Equal("果宝碎片数不够,无法合体", Tip);
    }
}
