// Spending coins and diamonds: only the whole amount is taken; when short, the smallest pack covering the
// shortfall is offered (SecondSure), and only a paid pack grants anything.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpendTests
{
    const string Upgrade = "UiMgr/Canvas/roleSelectPanel/upgradeBtn/Upgrade";
    const string Sure = "UiMgr/Canvas/secondSurePanel/sure";

    /// <summary>
    /// Unlike the hero tests' helper this one takes no level, so hero 0 keeps the new save's level
    /// 1.
    /// </summary>
    static void StartAtRole(int coins, int diamonds)
    {
        Game.Start();
        Data.self.savePassChapterI = 3;
        Data.self.saveCoin = coins;
        Data.self.saveDiamond = diamonds;
        Game.Click("UiMgr/Canvas/startPanel/StartBtn/0");
    }

    static string Offer()
    {
        return Game.Find("UiMgr/Canvas/secondSurePanel/ConstText").GetComponent<Text>().text;
    }

    // 升2级要250金币
    [Theory]
    [InlineData(250, 0, 2)]
    [InlineData(249, 249, 1)]
    public void CoinsSpentOnlyWhenEnough(int coins, int left, int level)
    {
        // Level 1 to 2 costs 250: exactly 250 leaves 0, while 249 takes nothing and opens the
        // shortfall offer.
        StartAtRole(coins, 20);
        Game.Click(Upgrade);
        Assert.Equal(left, (int)Data.self.saveCoin);
        Assert.Equal(level, (int)Data.self._savePlayers[0].level);
        Assert.Equal(level == 1, UiMgr.Self.secondSurePanel.gameObject.activeSelf);
    }

    [Fact]
    public void ShortOfCoinsUnpaidGrantsNothingPaidCompletes()
    {
        StartAtRole(100, 20);
        Game.Click(Upgrade);
        // The 150-coin shortfall is offered as the 2000-coin pack.
        Assert.Equal("金币不足，是否确认花费 2 元购买 2000金币", Offer());
        // The first unpaid confirm closes the offer with nothing changed. After a paid confirm the
        // upgrade also completes: 100 + 2000 - 250 = 1850 coins, level 2, one payment.
        Game.Click(Sure);
        Assert.False(UiMgr.Self.secondSurePanel.gameObject.activeSelf);
        Assert.Equal(100, (int)Data.self.saveCoin);
        Assert.Equal(1, (int)Data.self._savePlayers[0].level);

        Game.Click(Upgrade);
        com.joym.PaymentSdkV2.PaymentJoy.SetNextChargePaid();
        Game.Click(Sure);
        Assert.Equal(100 + 2000 - 250, (int)Data.self.saveCoin);
        Assert.Equal(2, (int)Data.self._savePlayers[0].level);
        Assert.Equal(1, (int)Data.self.savePayNum);
        Game.NoErrors();
    }

    // 武器1解锁100钻石：差额不超过20买20钻石包，不超过66买66，再多买120
    [Theory]
    [InlineData(80, "2 元购买 20钻石")]
    [InlineData(50, "6 元购买 66钻石")]
    [InlineData(30, "10 元购买 120钻石")]
    public void ShortOfDiamondsOffersTheSmallestCoveringPack(int diamonds, string offer)
    {
        // Unlock costs 100 diamonds, so 80 is short by 20, 50 by 50 and 30 by 70, which pick the
        // 20, 66 and 120 packs. Unpaid, the weapon stays locked and diamonds stay unchanged.
        StartAtRole(1000, diamonds);
        Game.Click("UiMgr/Canvas/roleSelectPanel/next");
        Game.Click("UiMgr/Canvas/weaponSelectPanel/weaponImgClick/Btn1");
        Game.Click("UiMgr/Canvas/weaponSelectPanel/btnCtl/UnlockBtn/unLock");
        Assert.Equal("钻石不足，是否确认花费 " + offer, Offer());
        Game.Click(Sure);
        Assert.False(Data.self._savePlayers[0].saveWeapons[1].isHave);
        Assert.Equal(diamonds, (int)Data.self.saveDiamond);
    }
}
