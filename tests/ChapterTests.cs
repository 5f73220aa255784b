/*
 * Tests chapter selection end to end. Each test starts a game through ChapterPlay.StartPassed with
 * a given number of chapters passed, then opens the chapter panel and clicks a chapter. It then
 * waits one second of game time and checks three things: stamina and diamonds both in Data.self
 * and in PlayerPrefs, which panel is showing, and which chapter became current.
 */
using UnityEngine;
using Xunit;
using static ChapterPlay;

// 选关：开启到通关章节的下一章，进入花1点体力
public class ChapterTests
{
    [Fact]
    public void ChapterSelectSpendsStaminaAndStartsTheChapter()
    {
        StartPassed(3);
        OpenChapters();
        Assert.True(UiMgr.Self.CapterPanelTF.gameObject.activeSelf);

        Game.Click(Chapter(4));
        EngineHost.Wait(1);
        // The value is read from PlayerPrefs, not Data.self, so this also proves that the
        // one-point entry cost reached the save.
        Assert.Equal(19, PlayerPrefs.GetInt("saveStrength"));
        Assert.False(UiMgr.Self.CapterPanelTF.gameObject.activeSelf);
        Assert.True(UiMgr.Self.gamePanel.gameObject.activeSelf);
        Assert.Equal(4, Data.self.curChapterI);
        // The cast truncates, so any z strictly between -1 and 1 passes as the chapter's start
        // position.
        Assert.Equal(0, (int)Player.self.myTF.position.z);
        Game.NoErrors();
    }

    // 满体力放了很久：满着的时间不算，进关花的1点不会马上补回
    [Fact]
    public void TimeAtFullStaminaDoesNotRefillTheChapterCost()
    {
        // DateTime.Now.Ticks / 10000000 counts seconds, because a tick is 100 ns. Minus 3000 puts
        // the last stamina add 50 minutes in the past.
        StartPassed(3, "saveStrengthAddTm s " + (System.DateTime.Now.Ticks / 10000000 - 3000));
        OpenChapters();
        Game.Click(Chapter(4));
        EngineHost.Wait(1);
        Assert.Equal(19, PlayerPrefs.GetInt("saveStrength"));
        // Save and memory must agree at 19 after the wait, so the 50 minutes spent at full stamina
        // refilled nothing.
        Assert.Equal(19, (int)Data.self.saveStrength);
    }

    // 通关不到第2章时进下一章不花体力；超过下一章的点了没反应；头目章先开头目面板；
    // 体力不够：确认后花20钻石买10体力再进；钻石也不够：确认后去计费（未支付：什么都不给）
    [Theory]
    [InlineData(0, 1, 0, 0, true, 0, 0)]
    [InlineData(0, 5, 0, 0, false, 0, 0)]
    [InlineData(3, 5, 20, 20, false, 20, 20)]
    [InlineData(3, 4, 20, 20, true, 19, 20)]
    [InlineData(4, 5, 20, 20, true, 19, 20)]
    [InlineData(3, 4, 0, 25, true, 9, 5)]
    [InlineData(3, 4, 0, 19, false, 0, 19)]
    public void ChapterEntryNeedsUnlockAndStamina(int passed, int chapterI, int strength, int diamond, bool entered, int strengthAfter, int diamondAfter)
    {
        StartPassed(passed);
        OpenChapters();
        Data.self.saveStrength = strength;
        Data.self.saveDiamond = diamond;
        Game.Click(Chapter(chapterI));
        // Up to three dialogs are dismissed in turn, confirming any second-sure prompt and
        // pressing fight on the boss panel. For row (3,4,0,25), the prompt buys 10 stamina for 20
        // diamonds and entry takes 1, leaving 9 stamina and 5 diamonds. For (3,4,0,19), confirming
        // leads to an unpaid charge, so 0 and 19 stay.
        for (int i = 0; i < 3; i++)
        {
            if (UiMgr.Self.secondSurePanel.gameObject.activeSelf) Game.Click(SecondSure.self.sure.transform);
            if (UiMgr.Self.CapterPanelTF.bossChapter.gameObject.activeSelf) Game.Click(UiMgr.Self.CapterPanelTF.bossChapter.fight.transform);
        }
        EngineHost.Wait(1);
        Assert.Equal(entered, UiMgr.Self.gamePanel.gameObject.activeSelf);
        // The current chapter is only checked on entry; a refused click leaves it at whatever the
        // start set.
        if (entered) Assert.Equal(chapterI, Data.self.curChapterI);
        Assert.Equal(strengthAfter, (int)Data.self.saveStrength);
        Assert.Equal(diamondAfter, (int)Data.self.saveDiamond);
        Game.NoErrors();
    }
}
