// The shop's jobs as a player meets them: limited-time offers, gift packs and the mall, pop-ups and free
// gifts, stamina, ads. Billing answers unpaid unless a test pays with its own call.
using com.joym.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class ShopTests
{
    const string Top = "UiMgr/Canvas/TopComponent/ThreeBody/";

    // 限时礼包与限时武器：选人界面的礼包、选武器时弹出的武器都每秒倒数1秒；钻石档288钻石买下武器2；人民币档去计费（未付费）
    [Fact]
    public void TimeLimitOffers()
    {
        Game.Start();
        Data.self.savePassChapterI = 5;
        Data.self.saveIsTeachWeaponSelect = true;
        Data.self._savePlayers[0].level = 1;
        Data.self.saveDiamond = 300;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        TimeLimitBag bag = UiMgr.Self.roleSelectPanel.GetComponentInChildren<TimeLimitBag>();
        // The bag countdown is read before the wait; Math.Max allows for it reaching zero within
        // those 10 seconds.
        int bagLeft = Seconds(bag.Minute, bag.Second);
        EngineHost.Wait(10);
        Assert.Equal(System.Math.Max(bagLeft - 10, 0), Seconds(bag.Minute, bag.Second));
        Game.Click("UiMgr/Canvas/roleSelectPanel/next");
        TimeLimit limit = UiMgr.Self.timeLimit;
        Assert.True(limit.gameObject.activeSelf);
        // The weapon offer starts at 300 seconds and shows 290 after the wait.
        Assert.Equal(300, Seconds(limit.Minute, limit.Second));
        EngineHost.Wait(10);
        Assert.Equal(290, Seconds(limit.Minute, limit.Second));

        Game.Click(limit.diamond.transform);
        Assert.True(Data.self._savePlayers[0].saveWeapons[2].isHave);
        // The diamond tier costs 288, leaving 12 of 300; it gives weapon 2 and closes the panel.
        Assert.Equal(12, (int)Data.self.saveDiamond);
        Assert.False(limit.gameObject.activeSelf);

        limit.ShowRMB();   // 死亡界面第一次死亡时弹出
        Game.Click(limit.rmb.transform);
        // Unpaid, the money tier keeps the panel open, grants no weapon 3 and leaves no payment in
        // progress.
        Assert.True(limit.gameObject.activeSelf);
        Assert.False(Data.self._savePlayers[0].saveWeapons[3].isHave);
        Assert.False(Payment.self.isPaying);
        Game.NoErrors();
    }

    // 选人界面的限时礼包：买下另一个礼包后再回到选人界面，轮换可能换到别的礼包，也只显示一个
    // （0、11、12、23点时买哪一个都换不到别的礼包）
    [Fact]
    public void TimeLimitBagShowsOneBagAfterAPurchaseMovesTheRotation()
    {
        ChapterPlay.StartPassed(5, "saveIsTeachWeaponSelect i 1", "Player0Level i 1");
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        TimeLimitBag bag = UiMgr.Self.roleSelectPanel.GetComponentInChildren<TimeLimitBag>();
        // bags and bought line up by index, and each setter raises or clears that bag's bought
        // flag.
        Transform[] bags = { bag.xcTF, bag.xgTF, bag.petTF, bag.vipTF };
        System.Action<bool>[] bought = { v => Data.self.saveXiangchengBag = v, v => Data.self.saveXiaoguoBag = v, v => Data.self.savePetBag = v, v => Data.self.saveIsVip3 = v };
        int shown = System.Array.FindIndex(bags, t => t.gameObject.activeSelf);
        for (int b = 0; b < 4; b++)
        {
            // Each other bag is marked bought, then hero select is left and re-entered with Escape
            // and a step, and exactly one bag must show. The flag is then cleared so every round
            // starts from the same save.
            if (b == shown) continue;
            bought[b](true);
            Game.Click("UiMgr/Canvas/roleSelectPanel/next");
            EngineHost.PressEscape();
            EngineHost.Step();
            Assert.Single(bags, t => t.gameObject.activeSelf);
            bought[b](false);
        }
        Game.NoErrors();
    }

    static int Seconds(UnityEngine.UI.Text minute, UnityEngine.UI.Text second)
    {
        // Each label carries a trailing mark that is trimmed before parsing: minute "4〞" and
        // second "59′" give 4 * 60 + 59 = 299.
        return int.Parse(minute.text.TrimEnd('〞')) * 60 + int.Parse(second.text.TrimEnd('′'));
    }

    // 礼包与商城：选人界面的礼包按钮打开礼包，未付费什么都不给；顶栏钻石进商城，测试自己付费买钻石包
    [Fact]
    public void GiftPacksAndMall()
    {
        Game.Start();
        Data.self.savePassChapterI = 3;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Game.Click(UiMgr.Self.roleSelectPanel.bagsCtl.SgTF);
        Game.Click("UiMgr/Canvas/sgPanel/buy");
        // Unpaid, the pack panel stays open, the pack flag stays false and hero 3 stays at level
        // 0.
        Assert.True(UiMgr.Self.sgPanel.gameObject.activeSelf);
        Assert.False(Data.self.saveSuperbigBag);
        Assert.Equal(0, (int)Data.self._savePlayers[3].level);
        Game.Click("UiMgr/Canvas/sgPanel/close");

        Game.Click(Top + "Diamond/ImaBtn");
        Assert.Equal("120钻石 10元", Game.Find("UiMgr/Canvas/mallCenter/goods5/Text").GetComponent<UnityEngine.UI.Text>().text);
        PaymentJoy.SetNextChargePaid();
        Game.Click("UiMgr/Canvas/mallCenter/goods5");
        // The paid 120-diamond pack takes 20 diamonds to 140, saves them under the Diamond key,
        // and counts one payment of 10.
        Assert.Equal(140, (int)Data.self.saveDiamond);
        Assert.Equal(140, PlayerPrefs.GetInt("Diamond"));
        Assert.Equal(1, (int)Data.self.savePayNum);
        Assert.Equal(10, (int)Data.self.saveAllPayRmbNum);
        Game.NoErrors();
    }

    // 运营配置（当前目录的 packs.json，游戏中心启动时回给游戏）：进商城弹出配置的礼包；选人界面送双倍免费礼包
    [Fact]
    public void PopUpsAndFreeGifts()
    {
        System.IO.File.WriteAllText("packs.json", PurchaseTests.PackList("1", "1_2_100_5", "0_11_100_1"));
        // The config file exists only while the game starts and is deleted in finally, whether or
        // not the start succeeds.
        try { Game.Start(); } finally { System.IO.File.Delete("packs.json"); }
        Game.Click(Top + "coin/ImaBtn");
        Assert.True(UiMgr.Self.maoPanel.gameObject.activeSelf);
        Game.Click("UiMgr/Canvas/maoPanel/close");
        Assert.False(UiMgr.Self.maoPanel.gameObject.activeSelf);
        Game.Click("UiMgr/Canvas/mallCenter/close");

        Data.self.savePassChapterI = 1;
        // All seven sign-in days are marked claimed, the state in which the sign-in theory expects
        // that panel not to open.
        Data.self.saveGotAwardNum = 7;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Assert.False(UiMgr.Self.doubleGift.freeBag1.activeSelf);
        Game.Click("UiMgr/Canvas/doubleGift/freeBag0/get");
        // freeBag1 starts hidden. freeBag0 adds 100 coins and 2 diamonds, then freeBag1 adds 200
        // and 5, after which the double gift closes and coins are saved as 1300.
        Assert.Equal(1100, (int)Data.self.saveCoin);
        Assert.Equal(22, (int)Data.self.saveDiamond);
        Game.Click("UiMgr/Canvas/doubleGift/freeBag1/get");
        Assert.Equal(1300, (int)Data.self.saveCoin);
        Assert.Equal(27, (int)Data.self.saveDiamond);
        Assert.False(UiMgr.Self.doubleGift.gameObject.activeSelf);
        Assert.Equal(1300, PlayerPrefs.GetInt("Coin"));
        Game.NoErrors();
    }

    // 免费礼包配置的下一步既不是1也不是2：领完整个双倍礼包关掉，返回键重新可用
    [Fact]
    public void FreeGiftWithNoNextStepCloses()
    {
        System.IO.File.WriteAllText("packs.json", PurchaseTests.PackList("1", "3_2_100_5", ""));
        try { ChapterPlay.StartPassed(1, "saveGotAwardNum i 7"); } finally { System.IO.File.Delete("packs.json"); }
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Game.Click("UiMgr/Canvas/doubleGift/freeBag0/get");
        Assert.Equal(1100, (int)Data.self.saveCoin);
        // With no usable next step, the whole double gift closes after the first bag and isCanBack
        // is true again.
        Assert.False(UiMgr.Self.doubleGift.gameObject.activeSelf);
        Assert.True(UiMgr.Self.isCanBack);
        Game.NoErrors();
    }

    // 先弹确认框的计费渠道（BWC=1）：商城里不是礼包的计费点先弹出对应的确认框，确认框的购买才去计费，关闭不买；礼包直接计费
    [Fact]
    public void ConfirmPopUpBeforeChargeOnBwcChannel()
    {
        // The variable is cleared in finally, so it does not reach later tests.
        System.Environment.SetEnvironmentVariable("BWC", "1");
        try
        {
            Game.Start();
            Game.Click(Top + "Diamond/ImaBtn");
            PaymentJoy.SetNextChargePaid();
            Game.Click("UiMgr/Canvas/mallCenter/goods1");
            PopupGiftPanel pop = UiMgr.Self.popupGiftPanel;
            Assert.True(pop.goGold[0].activeSelf);
            Assert.False(pop.goGold[1].activeSelf);
            // The confirm pop-up shows its first gold panel, and coins stay unchanged until Buy,
            // which uses the charge paid above to take 1000 to 3000.
            Assert.Equal(1000, (int)Data.self.saveCoin);
            Game.Click("UiMgr/Canvas/popupGiftPanel/Buy");
            Assert.Equal(3000, (int)Data.self.saveCoin);
            Game.Click("UiMgr/Canvas/popupGiftPanel/Close");
            Assert.False(pop.gameObject.activeSelf);

            Game.Click("UiMgr/Canvas/mallCenter/XGBtn");
            Game.Click("UiMgr/Canvas/xgPanel/buy");
            // The xg gift pack charges directly, so no pop-up opens; with no paid mark, isPaying
            // is false afterwards.
            Assert.False(pop.gameObject.activeSelf);
            Assert.False(Payment.self.isPaying);
            Game.NoErrors();
        }
        finally { System.Environment.SetEnvironmentVariable("BWC", null); }
    }

    // 体力：顶栏体力按钮，20钻石买10点；钻石不够时问是否买补足差额的钻石包（未付费不给）
    [Fact]
    public void StaminaBoughtWithDiamonds()
    {
        Game.Start();
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        Data.self.saveStrength = 5;
        EngineHost.Step();
        // Stamina is set after start, and a step lets the top bar show 5.
        Assert.Equal("5", UiMgr.Self.transform.Find("Canvas/TopComponent").GetComponent<TopComponent>().StrengthNow.text);
        Game.Click(Top + "strength/ImaBtn");
        Game.Click("UiMgr/Canvas/secondSurePanel/sure");
        // 20 diamonds buy 10 stamina: stamina goes from 5 to 15 and diamonds from 20 to 0, saved
        // under saveStrength.
        Assert.Equal(15, (int)Data.self.saveStrength);
        Assert.Equal(0, (int)Data.self.saveDiamond);
        Assert.Equal(15, PlayerPrefs.GetInt("saveStrength"));

        Game.Click(Top + "strength/ImaBtn");
        Game.Click("UiMgr/Canvas/secondSurePanel/sure");
        // With 0 diamonds the shortfall is 20, so the offer is the 20-diamond pack; unpaid,
        // stamina stays at 15.
        Assert.Equal("钻石不足，是否确认花费 2 元购买 20钻石", UiMgr.Self.secondSurePanel.ConstText.text);
        Game.Click("UiMgr/Canvas/secondSurePanel/sure");
        Assert.Equal(15, (int)Data.self.saveStrength);
        Assert.False(Payment.self.isPaying);
        Game.NoErrors();
    }

    // 广告：没有广告可看，按钮不显示，点了也不给钻石
    [Fact]
    public void AdButtonGrantsNothing()
    {
        Game.Start();
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
        GameObject ad = UiMgr.Self.roleSelectPanel.adObj;
        Assert.False(ad.activeSelf);
        // The ad button starts hidden; forcing it on and clicking still leaves the 20 default
        // diamonds.
        ad.SetActive(true);
        EngineHost.Click(ad);
        Assert.Equal(20, (int)Data.self.saveDiamond);
        Game.NoErrors();
    }
}
