// The rules the shop rests on: what a charge grants paid and unpaid, which pack covers a shortfall,
// stamina regeneration, and the operator's pack list.
using System;
using com.joym.PaymentSdkV2;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    // the list the game centre sends to getPacksListBack: every switch set to flag
    public static string PackList(string flag, string doubleGift, string showGifts, string deadGift = "")
    {
        // Each switch key is followed by a comma, which stays valid because the gift fields always
        // come after. Values are inserted as given, without escaping.
        string s = "";
        foreach (string k in new[] { "isCanPopUpnew", "isSecondSurenew", "isPlayerGiftnew", "isRoleShowSgPanalnew", "isShowPetBagnew", "isShowWeaponBagnew", "isLevelShowSgPanalnew", "isShowInGamenew", "ShowBtUI", "isShowSmallPriceBag" })
            s += "\"" + k + "\":\"" + flag + "\",";
        return "{\"param\":{" + s + "\"DoubleGiftBox\":\"" + doubleGift + "\",\"DeadGiftBox\":\"" + deadGift + "\",\"ShowGiftsbox\":\"" + showGifts + "\"}}";
    }

    // 未付费：什么都不给，支付状态解除；付费：发放、存档，充值次数（0.1元礼包不算）与人民币累计增加
    [Theory]
    [InlineData("XCBtn", "xcPanel", 1)]
    [InlineData("OneMaoBtn", "maoPanel", 0)]
    public void PaidGrantsUnpaidNothing(string btn, string panel, int payNum)
    {
        Game.Start();
        Game.Click("UiMgr/Canvas/TopComponent/ThreeBody/coin/ImaBtn");
        Game.Click("UiMgr/Canvas/mallCenter/" + btn);
        Game.Click("UiMgr/Canvas/" + panel + "/buy");
        Assert.False(Payment.self.isPaying);
        // The first purchase is unpaid, so coins stay at the fresh game's 1000 and both pay
        // counters stay 0.
        Assert.Equal(1000, (int)Data.self.saveCoin);
        Assert.Equal(0, (int)Data.self.saveAllPayRmbNum);
        Assert.Equal(0, (int)Data.self.savePayNum);

        // Only the next charge succeeds, so the second purchase is paid.
        PaymentJoy.SetNextChargePaid();
        Game.Click("UiMgr/Canvas/" + panel + "/buy");
        Assert.False(Payment.self.isPaying);
        Assert.True(Data.self.saveCoin > 1000);
        Assert.Equal((int)Data.self.saveCoin, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(6, PlayerPrefs.GetInt("AllPayRmbNum"));
        Assert.Equal(6, PlayerPrefs.GetInt("DayPayRmbNum"));
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastPayDayOfYear"));
        // Both packs add 6 to the money totals, but only the XC pack raises the pay count.
        Assert.Equal(payNum, (int)Data.self.savePayNum);
        Game.NoErrors();
    }

    // 差额选包：数量够的最小包，都不够时取最大的
    [Theory]
    [InlineData(1, 3)]
    [InlineData(21, 4)]
    [InlineData(120, 5)]
    [InlineData(121, 29)]
    [InlineData(5000, 29)]
    public void ShortfallPicksSmallestPackThatCovers(int shortfall, int sdkId)
    {
        Game.Start();
        Mall.CommonGoods goods = UiMgr.Self.mallCenter.commonGoods;
        Assert.Equal(sdkId, goods.GetDiamondSdkId(shortfall));
        Assert.Equal(shortfall <= 2000 ? 1 : 2, goods.GetCoinSdkId(shortfall));
    }

    // 体力：每满300秒加1，上限20（VIP 40），加了才把时间记为现在
    [Theory]
    [InlineData(false, 5, 299, 5)]
    [InlineData(false, 5, 1000, 8)]
    [InlineData(false, 18, 3000, 20)]
    [InlineData(true, 18, 3000, 28)]
    [InlineData(true, 38, 3000, 40)]
    public void StaminaRegenerates(bool vip, int strength, long seconds, int expected)
    {
        Game.Start();
        // Current time in whole seconds, since DateTime ticks are 100 nanoseconds.
        long now = DateTime.Now.Ticks / 10000000;
        Data.self.saveIsVip3 = vip;
        Data.self.saveStrength = strength;
        Data.self.saveStrengthAddTm = (now - seconds).ToString();
        // One frame runs the regeneration.
        EngineHost.Step();
        Assert.Equal(expected, (int)Data.self.saveStrength);
        long stamp = long.Parse(Data.self.saveStrengthAddTm);
        // When nothing was added the stamp is kept; otherwise it must be now, allowing two seconds
        // of drift.
        if (expected == strength) Assert.Equal(now - seconds, stamp);
        else Assert.InRange(stamp, now, now + 2);
    }

    // 礼包配置：开关按"1"，礼包串按逗号分条、下划线分字段，第四段缺省-1，只有一段的丢弃；空串保留原表
    [Fact]
    public void PackListParsed()
    {
        Game.Start();
        GameObject go = GameObject.Find("AldeniaManager");
        // SendMessage calls getPacksListBack by name on that object, as the game centre callback
        // would.
        go.SendMessage("getPacksListBack", PackList("1", "1_2_100_5,7", "3_11_50"));
        AldeniaManager am = AldeniaManager.self;
        Assert.True(am.IsCanPopUp && am.IsSecondSure && am.IsPlayerGift && am.IsShowInGame && am.IsStringentPrice && am.isShowSmallPriceBag);
        // "1_2_100_5,7" splits into two entries; "7" has one field and is dropped, leaving one.
        var d = Assert.Single(am.doubleGift);
        Assert.Equal(new[] { 1, 2, 100, 5 }, new[] { d.one, d.two, d.three, d.four });
        var s = Assert.Single(am.showGifts);
        Assert.Equal(new[] { 3, 11, 50, -1 }, new[] { s.one, s.two, s.three, s.four });

        // All switches set to "0" with empty gift strings: the switches turn off, but both lists
        // keep their single entry.
        go.SendMessage("getPacksListBack", PackList("0", "", ""));
        Assert.False(am.IsCanPopUp || am.IsSecondSure || am.IsPlayerGift || am.IsShowInGame || am.IsStringentPrice || am.isShowSmallPriceBag);
        Assert.Single(am.doubleGift);
        Assert.Single(am.showGifts);
    }
}
