/*
 * xUnit tests drive the game's start screen end to end through the Game and EngineHost helpers,
 * then check the Data, UiMgr and PlayerPrefs state. Server answers are injected by Send, which
 * posts JSON to the AldeniaManager object as the game centre would. Each test calls Game.Start
 * first, and most end with Game.NoErrors. The asserted numbers build on the fresh-start balances
 * of 1000 coins and 20 diamonds.
 */
using com.joym.PaymentSdkV2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    /// <summary>
    /// Buttons under Fold are reached by clicking Settingbtn under Set first, as the settings and
    /// CD-key tests do.
    /// </summary>
    const string Set = "UiMgr/Canvas/startPanel/SetBtn/buttonClick/";
    const string Fold = Set + "buttonFather/";

    /// <summary>
    /// Delivers the named handler call with its JSON payload through SendMessage, then calls
    /// EngineHost.Step so the handler's effects are in place before the caller asserts.
    /// </summary>
    static void Send(string method, string json)
    {
        GameObject.Find("AldeniaManager").SendMessage(method, json);
        EngineHost.Step();
    }

    /// <summary>
    /// Returns null while the tip panel is inactive, so Assert.Null can tell "no tip shown" apart
    /// from a tip with empty text.
    /// </summary>
    static string Tip()
    {
        return UiMgr.Self.tipPanel.gameObject.activeSelf ? UiMgr.Self.tipPanel.transform.Find("Text").GetComponent<Text>().text : null;
    }

    [Fact]
    public void StartButtonOpensHeroSelect()
    {
        Game.Start();
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        // The hero-select panel is checked only after a one-second wait.
        EngineHost.Wait(1);
        Assert.True(UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
        Assert.False(UiMgr.Self.startPanel.gameObject.activeSelf);
    }

    // Data, ReadData, UiMgr, AldeniaManager, then the start screen: each reads the ones before it in Awake
    [Fact]
    public void StartScreenShowsAfterIntroWithoutErrors()
    {
        Game.Start();
        Game.NoErrors();
        Assert.True(Data.self && ReadData.self && UiMgr.Self && AldeniaManager.self && Payment.self);
        Start.StartPanel start = UiMgr.Self.startPanel;
        Assert.True(start.gameObject.activeSelf && start.StartBtn.gameObject.activeSelf && start.CloseBtn.gameObject.activeSelf);
        // The start screen must be the last entry in UiPos, which the later back-navigation tests
        // also rely on.
        Assert.Equal(LogUiPos.start, UiMgr.Self.UiPos[UiMgr.Self.UiPos.Count - 1]);
        // The label has nothing after its prefix because no player id has been assigned.
        Assert.Equal("玩家编号：", start.uidText.text);
        Assert.True(start.onLineBag.gameObject.activeSelf);   // 无网络：在线礼包
        Assert.False(start.GongGaoPanel.gameObject.activeSelf);
        Assert.False(UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsToggleMusicAndShowAboutAndHelp()
    {
        Game.Start();
        Data data = Data.self;
        Game.Click(Set + "Settingbtn");
        Game.Click(Fold + "Musicbtn");
        // Turning music off mutes all three audio sources and persists 0 under IsMusic; the second
        // click restores 1 in both places.
        Assert.False(data.saveIsMusic);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { data.bgAS.volume, data.effectAS.volume, data.speakAS.volume });
        Assert.Equal(0, PlayerPrefs.GetInt("IsMusic"));
        Game.Click(Fold + "Musicbtn");
        Assert.True(data.saveIsMusic);
        Assert.Equal(new[] { 1f, 1f, 1f }, new[] { data.bgAS.volume, data.effectAS.volume, data.speakAS.volume });
        Assert.Equal(1, PlayerPrefs.GetInt("IsMusic"));

        Game.Click(Fold + "Aboutbtn");
        Assert.NotEqual("", Game.Find("UiMgr/Canvas/startPanel/AboutPanel/aboutText").GetComponent<Text>().text);
        // Escape closes the About panel, while Help is closed with its own close button.
        EngineHost.PressEscape();
        Assert.False(UiMgr.Self.startPanel.AboutPanel.gameObject.activeSelf);
        Game.Click(Fold + "Helpbtn");
        Assert.NotEqual("", Game.Find("UiMgr/Canvas/startPanel/HelpPanel/helpText").GetComponent<Text>().text);
        Game.Click("UiMgr/Canvas/startPanel/HelpPanel/close");
        Assert.False(UiMgr.Self.startPanel.HelpPanel.gameObject.activeSelf);
        Game.NoErrors();
    }

    [Fact]
    public void ExitSavesAndOnlineGiftGivesCoins()
    {
        Game.Start();
        Game.Click("UiMgr/Canvas/startPanel/onLineBag/getRewards");
        // A fresh start holds 1000 coins, so the gift adds 200, and the total is written to
        // PlayerPrefs at once.
        Assert.Equal(1200, (int)Data.self.saveCoin);
        Assert.Equal(1200, PlayerPrefs.GetInt("Coin"));
        Assert.False(UiMgr.Self.startPanel.onLineBag.gameObject.activeSelf);

        Data.self.saveDiamond = 77;
        Game.Click("UiMgr/Canvas/startPanel/CloseBtn");
        // Closing the game persists the diamond value set just before, so 77 is read back from
        // PlayerPrefs.
        Assert.Equal(77, PlayerPrefs.GetInt("Diamond"));
        EngineHost.Wait(3);   // 3秒后重设运营商
        Game.NoErrors();
    }

    [Fact]
    public void CdKeyRefusedShowsTip()
    {
        Game.Start();
        Game.Click(Set + "Settingbtn");
        Game.Click(Fold + "Cdkeybtn");
        Game.Find("UiMgr/Canvas/startPanel/CdKeyPanel/cdkeyInput").GetComponent<InputField>().text = "ABCD1234";
        Game.Click("UiMgr/Canvas/startPanel/CdKeyPanel/sure");
        Assert.Equal("兑换失败", Tip());
        Assert.False(UiMgr.Self.startPanel.CdKeyPanel.gameObject.activeSelf);
        // A refused code leaves the diamonds at the fresh-start 20.
        Assert.Equal(20, (int)Data.self.saveDiamond);
        Game.NoErrors();
    }

    // 兑换码应答：1_编号_数量 发奖，3_模式_数量 开关卡，其它种类不理
    [Fact]
    public void CdKeyAnswerGrantsEachItemKind()
    {
        Game.Start();
        Data d = Data.self;
        Send("getCdkeyBack", "{\"status\":1,\"data\":[\"1_1_50\",\"1_2_500\",\"1_7_0\",\"1_11_0\",\"1_23_0\",\"1_26_9\",\"3_0_4\",\"2_1_999\"]}");
        // Traced: diamonds 20 + 50 = 70 and coins 1000 + 500 = 1500, and "1_26_9" sets pet food to
        // 9. "3_0_4" leaves PassChapterI at 3, and "2_1_999" changes nothing.
        Assert.Equal(70, (int)d.saveDiamond);
        Assert.Equal(1500, (int)d.saveCoin);
        Assert.Equal(1, (int)d._savePlayers[2].level);
        Assert.True(d._savePlayers[0].saveWeapons[2].isHave);
        Assert.Equal(1, (int)d.savePetLevels[2]);
        Assert.Equal(9, (int)d.savePetFood);
        Assert.Equal(3, (int)d.savePassChapterI);
        Assert.Equal(new[] { 70, 1500, 1, 1, 1, 3 }, new[] { PlayerPrefs.GetInt("Diamond"), PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Player2Level"),
            PlayerPrefs.GetInt("Player0SaveWeaponI2IsHave"), PlayerPrefs.GetInt("PetLevels2"), PlayerPrefs.GetInt("PassChapterI") });

        AchievePanel.AchiveItemTF items = UiMgr.Self.achievePanel.achiveItems;
        Assert.True(UiMgr.Self.achievePanel.gameObject.activeSelf);
        // The achievement panel lists each granted item, with the coin entry showing the 500 just
        // added.
        Assert.Equal("500", items.Coin.numTf.GetComponent<Text>().text);
        Assert.True(items.Player[1].TF.gameObject.activeSelf && items.Weapon[0].itemPros[1].TF.gameObject.activeSelf && items.Pet[2].TF.gameObject.activeSelf);
        // The panel is expected to close by itself within 2.5 seconds.
        EngineHost.Wait(2.5f);
        Assert.False(UiMgr.Self.achievePanel.gameObject.activeSelf);

        // A status-0 answer only shows the failure tip; the balances stay as they were.
        Send("getCdkeyBack", "{\"status\":0}");
        Assert.Equal("兑换失败", Tip());
        Assert.Equal(70, (int)d.saveDiamond);
        Game.NoErrors();
    }

    // addUserItem / giveUserReward / discount / MissionOrders: the game centre's other answers
    [Fact]
    public void ServerSentRewards()
    {
        Game.Start();
        Data d = Data.self;
        Send("addUserItem", "{\"status\":1,\"data\":[\"1_2_100\"]}");
        Send("giveUserReward", "{\"status\":1,\"data\":[\"1_1_5\"]}");
        Send("giveUserReward", "{\"status\":0,\"data\":[\"1_1_5\"]}");
        // Coins 1000 + 100 = 1100 and diamonds 20 + 5 = 25; the status-0 reward is ignored.
        Assert.Equal(1100, (int)d.saveCoin);
        Assert.Equal(25, (int)d.saveDiamond);

        Send("discount", "{\"chargeId\":3,\"data\":\"1_1_66,1_2_300\"}");   // 未付费
        Assert.Equal(25, (int)d.saveDiamond);
        PaymentJoy.SetNextChargePaid();
        Send("discount", "{\"chargeId\":3,\"data\":\"1_1_66,1_2_300\"}");
        // Once the charge is paid, the discount's items apply: diamonds 25 + 66 = 91 and coins
        // 1100 + 300 = 1400.
        Assert.Equal(91, (int)d.saveDiamond);
        Assert.Equal(1400, (int)d.saveCoin);
        Assert.Equal(2, (int)d.saveAllPayRmbNum);

        // 补单：开始界面出现时发放
        Send("MissionOrders", "{\"2\":1}");
        // Going to hero select and back re-shows the start screen, which is where the pending
        // order is granted: coins 1400 + 8000 = 9400.
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Game.Click("UiMgr/Canvas/roleSelectPanel/back");
        EngineHost.Wait(3);
        Assert.True(UiMgr.Self.startPanel.gameObject.activeSelf);
        Assert.Equal(9400, (int)d.saveCoin);
        Assert.Equal(9400, PlayerPrefs.GetInt("Coin"));
        Assert.Contains(UiMgr.Self.panelShowTips.GetComponentsInChildren<Text>(), t => t.text == "恭喜获得8000金币！");
        Game.NoErrors();
    }

    [Fact]
    public void MailActivityAndChannelLoginsBringNothing()
    {
        Game.Start();
        Data.self.buildType = BuildType.QHO;   // 360渠道包：回到开始界面时出现360登录
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Game.Click("UiMgr/Canvas/roleSelectPanel/back");
        EngineHost.Wait(3);
        Start.StartPanel start = UiMgr.Self.startPanel;
        Game.Click("UiMgr/Canvas/startPanel/btn360/0");
        // The 360 button click leaves the player logged out and the button still visible.
        Assert.False(UiMgr.Self.isLogin360);
        Assert.True(start.btn360.gameObject.activeSelf);
        start.Login();   // 安智包的登录按钮

        Game.Click("UiMgr/Canvas/startPanel/mail/mailBtn");
        // With no mail, the mail button raises no tip at all, while the empty activity centre
        // does.
        Assert.False(start.mail.tipObj.activeSelf);
        Assert.Null(Tip());
        Game.Click("UiMgr/Canvas/startPanel/activity/activityBtn");
        Assert.Equal("活动中心没有数据", Tip());
        Assert.True(start.gameObject.activeSelf);
        Assert.Equal(LogUiPos.start, UiMgr.Self.UiPos[UiMgr.Self.UiPos.Count - 1]);
        Game.NoErrors();
    }
}
