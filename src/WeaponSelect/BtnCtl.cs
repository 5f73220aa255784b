/*
 * Drives the unlock, upgrade and one-key buttons for the weapon currently selected in Data.self.
 * ShowBtn reads the selected player, weapon, level and owned flag, chooses which button group is
 * visible, and fills in prices from the weapon select panel and the cost tables. Update polls
 * those same values every frame and calls ShowBtn again whenever one of them changes. Each click
 * handler first tries to spend coins or diamonds the player already has. If that fails, it works
 * out the shortfall, optionally shows a confirmation panel, and buys a currency pack through
 * Payment, whose callback retries the spend. A successful spend saves data, writes a consume log
 * and calls ShowSuccess.
 */
namespace WeaponSelect
{
    using UnityEngine;
    using UnityEngine.UI;

    public class BtnCtl : MonoBehaviour
    {
        public Transform priceDiamondTF;

        public Transform priceMoneyTF;

        public AudioClip BuyAudioClip;
    

        public Transform FreeTF;

        public Transform FullLevel;

        public GameObject[] goHide;

        /// <summary>
        /// Copied from UiMgr.Self.isStringentPrice in Awake. When true, the unlock label shows the
        /// price followed by a buy word; otherwise it shows a plain unlock word.
        /// </summary>
        private bool isChannelBtn;

        private bool IsHave;

        /// <summary>
        /// Diamond total for raising the weapon to level 5. ShowBtn sums it and upMaxLevel spends
        /// it.
        /// </summary>
        private int OneKeyCost;

        public Transform OneKeyTF;

        public Text onekeyTips;

        /// <summary>
        /// Pack id that UpgradeWeapon picks for the current shortfall. It is kept in a field
        /// because the confirmation delegate reads it later.
        /// </summary>
        private int sdkId;

        public Text textOneKey;

        public Text unlockTips;

        public Transform UnlockBtn;

        public Text UpgradeNum;

        public Text OneKeyMoney;

        public Text PriceDiamond;

        public Text PriceMoney;

        /// <summary>
        /// Snapshot of the selection, filled by GetValue. The -1 start differs from any real index
        /// until the first refresh.
        /// </summary>
        private int curWeaponI = -1, curWeaponLevel = -1, curPlayerI = -1;

        public GameObject unLock;

        public GameObject upgrade;

        /// <summary>
        /// Cost of the next single level, read in ShowBtn from UpgradeCosts[level - 1]. It is paid
        /// in coins at level 1 and in diamonds above that.
        /// </summary>
        private int upGradeCost;

        public GameObject oneKey;

        public Transform UpgradeBtn;

        /// <summary>
        /// Click handler for the unlock button. The first click made while the weapon bag is shown
        /// only sets the saved flag and opens wgPanel; it buys nothing. Every later click buys,
        /// then refreshes the buttons at once rather than waiting for Update.
        /// </summary>
        public void UnlockWeapon(GameObject _listener, object _args, params object[] _params)
        {
            if (! Data.self.saveIsFirstBuyWeapon && UiMgr.Self.isShowWeaponBag)
            {
                Data.self.saveIsFirstBuyWeapon = true;
                Data.self.SetSaveData();
                UiMgr.Self.wgPanel.OpenPanel(false);
            }
            else
            {
                this.BuyWeapon();
                this.ShowBtn();
            }
        }

        /// <summary>
        /// Spends upGradeCost coins and, only if SetUseCoin succeeds, raises the level by one and
        /// derives the stage: levels 2 and 3 give stage 1, level 4 and above give stage 2. For
        /// example, a level 1 weapon becomes level 2, stage 1. When coins are short it returns
        /// false without touching save data.
        /// </summary>
        private bool ConsumeCoinCost()
        {
            if (Data.self.SetUseCoin(this.upGradeCost))
            {
                Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel++;
                if (Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel >= 2 && Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel < 4)
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponStageI = 1;
                else if (Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel >= 4)
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponStageI = 2;
                Data.self.SetSaveData();



                int itemid =
                    UiMgr.Self.weaponSelectPanel.weaponItemIds[this.curPlayerI].ItemId[this.curWeaponI];

                int type = 2;

                int consume = this.upGradeCost;

                int weaponConsumeType = 3;

                int itemid1 =
                    UiMgr.Self.weaponSelectPanel.weaponItemIds[this.curPlayerI].ItemId[this.curWeaponI];


                // The level is read through the player's saved weaponI, which GetValue also copied
                // into curWeaponI. While the selection is unchanged, this is the level after the
                // increment.
                int Lv =
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[
                        (int) Data.self._savePlayers[this.curPlayerI].weaponI].weaponLevel;
                ConsumeLog consumeLog = new ConsumeLog(itemid, type, consume, weaponConsumeType, itemid1, Lv);


                Logment.self.setConsumeLog(consumeLog);

                ShowSuccess();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Buys coin pack sdkId. The callback credits the pack through CoinDiamondBuyBack, logs the
        /// charge with flag 0, and then retries ConsumeCoinCost, so the upgrade is attempted only
        /// after the credit.
        /// </summary>
        private void CoinBuy(int sdkId)
        {
            Payment.self.SetBuy(sdkId, delegate
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);


                ChargeLog chargeLog = new ChargeLog(sdkId, 0);
                    Logment.self.setCharge(chargeLog);


                this.ConsumeCoinCost();
            });
        }

        /// <summary>
        /// Shared by single-step upgrades and the one-key path. With isOneKy false, it adds one
        /// level using the same stage rule as ConsumeCoinCost. With isOneKy true, it jumps straight
        /// to level 5, stage 2, whatever the starting level. Both paths save and call ShowSuccess
        /// only when SetUseDiamond succeeds; on false nothing changes.
        /// </summary>
        private bool ConsumeDiamondCost(int diamondCost, bool isOneKy)
        {
            if (Data.self.SetUseDiamond(diamondCost))
            {
                if (!isOneKy)
                {
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel++;
                    if (Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel >= 2 &&
                        Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel < 4)
                        Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponStageI = 1;
                    else if (Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel >= 4)
                        Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponStageI = 2;


                    int itemid =
                       UiMgr.Self.weaponSelectPanel.weaponItemIds[this.curPlayerI].ItemId[this.curWeaponI];

                    int type = 1;

                    int consume = diamondCost;

                    int weaponConsumeType = 3;

                    int itemid1 =
                        UiMgr.Self.weaponSelectPanel.weaponItemIds[this.curPlayerI].ItemId[this.curWeaponI];


                    int Lv =
                        Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel;
                    ConsumeLog consumeLog = new ConsumeLog(itemid, type, consume, weaponConsumeType, itemid1, Lv);


                    Logment.self.setConsumeLog(consumeLog);
                }
                else
                {
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel = 5;
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponStageI = 2;




                    ConsumeLog consumeLog = new ConsumeLog();
                    consumeLog.itemID = 47;
                    // The chapter is written 1-based while the game panel is active, and as -9999
                    // otherwise.
                    consumeLog.capterLevel = !UiMgr.Self.gamePanel.gameObject.activeSelf
                        ? -9999
                        : Data.self.curChapterI + 1;
                    consumeLog.capterMaxLevel = Data.self.GetMaxUnlockChapterI() + 1;
                    consumeLog.ConsumeCardNum = 1;
                    consumeLog.consumeDiamond = diamondCost;
                    // Fields joined with underscores; the item id and player level come from the
                    // current selection.
                    consumeLog.consumeItem = 3 + "_" + 47 + "_" + 5 + "_" +
                                              UiMgr.Self.weaponSelectPanel.weaponItemIds[this.curPlayerI].ItemId[this.curWeaponI] + "_" +
                                              Data.self._savePlayers[Data.self.curPlayerI].level + "_" + 1;
                    consumeLog.uiPos = (int)LogUiPos.weaponUp;
                    Logment.self.setConsumeLog(consumeLog);
                }

                Data.self.SetSaveData();
                this.ShowSuccess();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Buys diamond pack sdkId and, in the callback, retries ConsumeDiamondCost with the same
        /// cost and mode. The cost is captured as an argument at call time, so a later change to
        /// upGradeCost or OneKeyCost does not affect it.
        /// </summary>
        private void DiamonBuy(int sdkId, int diamondCost, bool isOneKey)
        {
            Payment.self.SetBuy(sdkId, delegate
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);


                    ChargeLog chargeLog = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(chargeLog);




                this.ConsumeDiamondCost(diamondCost, isOneKey);
            });
        }

        /// <summary>
        /// Overload for weapon unlocks. It asks for a pack covering DiamondNum minus saved
        /// diamonds: a 300-diamond weapon with 120 diamonds saved asks GetDiamondSdkId for 180. The
        /// callback then retries ConsumeDiamond.
        /// </summary>
        private void DiamonBuy(int DiamondNum, int weaponI)
        {
            int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(DiamondNum - (int) Data.self.saveDiamond);
            Payment.self.SetBuy(sdkId, delegate
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);


                    ChargeLog chargeLog = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(chargeLog);



                this.ConsumeDiamond(DiamondNum, weaponI);
            });
        }

        /// <summary>
        /// Tries to unlock with saved diamonds. On failure it routes to the pack purchase, going
        /// through the confirmation panel (which shows the shortfall pack's price) when
        /// UiMgr.Self.IsSecondSure is set.
        /// </summary>
        private void DiamondBuiedWeapon(int WeaponPrice, int weaponI)
        {
            if (!this.ConsumeDiamond(WeaponPrice, weaponI))
            {
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    UiMgr.Self.secondSurePanel.setProperty(secondSureType.Diamond,
                        UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(
                            UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(WeaponPrice - (int) Data.self.saveDiamond)),
                        delegate { this.DiamonBuy(WeaponPrice, weaponI); });
                }
                else
                {
                    this.DiamonBuy(WeaponPrice, weaponI);
                }
            }
        }

        /// <summary>
        /// Unlocks with diamonds. On a successful spend it marks the weapon owned, clears any
        /// temporary-use flag, saves, logs with level 1 and shows success. It indexes by the
        /// weaponI argument rather than curWeaponI.
        /// </summary>
        private bool ConsumeDiamond(int DiamondNum, int weaponI)
        {
            if (Data.self.SetUseDiamond(DiamondNum))
            {
                Data.self._savePlayers[this.curPlayerI].saveWeapons[weaponI].isHave = true;
                if (Data.self._savePlayers[this.curPlayerI].saveWeapons[weaponI].isTempUse)
                {
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[weaponI].isTempUse = false;
                }
                Data.self.SetSaveData();




                int itemid =
                        UiMgr.Self.weaponSelectPanel.weaponItemIds[this.curPlayerI].ItemId[weaponI];

                int type = 1;

                int consume = DiamondNum;

                int weaponConsumeType = 1;
 
                int itemid1 =
                        UiMgr.Self.weaponSelectPanel.weaponItemIds[this.curPlayerI].ItemId[weaponI];

                int Lv = 1;

                ConsumeLog consumeLog = new ConsumeLog(itemid, type, consume, weaponConsumeType, itemid1, Lv);


                Logment.self.setConsumeLog(consumeLog);


                this.ShowSuccess();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Direct purchase through Payment with no currency spend. The callback grants the weapon
        /// the same way ConsumeDiamond does and logs the charge with flag 1.
        /// </summary>
        private void RMBBuiedWeapon(int sdkId, int weaponI)
        {
            Payment.self.SetBuy(sdkId, delegate
            {
                Data.self._savePlayers[this.curPlayerI].saveWeapons[weaponI].isHave = true;
                if (Data.self._savePlayers[this.curPlayerI].saveWeapons[weaponI].isTempUse)
                {
                    Data.self._savePlayers[this.curPlayerI].saveWeapons[weaponI].isTempUse = false;
                }
                Data.self.SetSaveData();

                ChargeLog chargeLog = new ChargeLog(sdkId, 1);
                Logment.self.setCharge(chargeLog);


                this.ShowSuccess();
            });
        }

        /// <summary>
        /// Refreshes the cached selection from save data. Handlers call it first so indices and
        /// prices match the shown weapon, and Update compares the save data against these copies.
        /// </summary>
        private void GetValue()
        {
            this.curPlayerI = Data.self.curPlayerI;
            this.curWeaponI = Data.self._savePlayers[this.curPlayerI].weaponI;
            this.curWeaponLevel = Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].weaponLevel;
            this.IsHave = Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].isHave;
        }

        /// <summary>
        /// Click handler for the one-key button. It plays the button sound and tries to buy every
        /// remaining level, using OneKeyCost as last computed by ShowBtn.
        /// </summary>
        private void OneKeyAdvance(GameObject _listener, object _args, params object[] _params)
        {
            this.GetValue();
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[2]);
            this.upMaxLevel();
        }

        /// <summary>
        /// Rebuilds the button area in three stages: choose the visible groups, fill the price
        /// texts, then toggle the tips to match. Weapon 2 of player 0 or 1 shows the free marker
        /// while isTempUse is set. Otherwise weapon 0 shows the full-level marker. For other
        /// weapons, unowned ones show unlock, and owned ones show upgrade and one-key below level 5
        /// or full level at level 5 and above.
        /// </summary>
        private void ShowBtn()
        {
            // One-key is hidden up front and re-shown only for owned weapons below level 5, so it
            // does not carry over from a previous selection.
            this.OneKeyTF.gameObject.SetActive(false);
            this.GetValue();
            if (((this.curPlayerI == 1) && (this.curWeaponI == 2) &&
                 Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].isTempUse) ||
                ((this.curPlayerI == 0) && (this.curWeaponI == 2) &&
                 Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].isTempUse))
            {
                this.FreeTF.gameObject.SetActive(true);
                this.UpgradeBtn.gameObject.SetActive(false);
                this.UnlockBtn.gameObject.SetActive(false);
                this.FullLevel.gameObject.SetActive(false);
            }
            else if (this.curWeaponI == 0)
            {
                this.FreeTF.gameObject.SetActive(false);
                this.UpgradeBtn.gameObject.SetActive(false);
                this.UnlockBtn.gameObject.SetActive(false);
                this.FullLevel.gameObject.SetActive(true);
            }
            else
            {
                this.FreeTF.gameObject.SetActive(false);
                if (!Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].isHave)
                {
                    this.UpgradeBtn.gameObject.SetActive(false);
                    this.UnlockBtn.gameObject.SetActive(true);
                    this.FullLevel.gameObject.SetActive(false);
                }
                else
                {
                    this.UnlockBtn.gameObject.SetActive(false);
                    if (this.curWeaponLevel < 2)
                    {
                        this.UpgradeBtn.gameObject.SetActive(true);
                        this.FullLevel.gameObject.SetActive(false);
                        this.OneKeyTF.gameObject.SetActive(true);
                    }
                    else if ((this.curWeaponLevel >= 2) && (this.curWeaponLevel <= 4))
                    {
                        this.UpgradeBtn.gameObject.SetActive(true);
                        this.FullLevel.gameObject.SetActive(false);
                        this.OneKeyTF.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.UpgradeBtn.gameObject.SetActive(false);
                        this.FullLevel.gameObject.SetActive(true);
                    }
                }
            }
            // Price texts are skipped at level 5 and above, which leaves upGradeCost and
            // OneKeyCost at their previous values.
            if (this.curWeaponLevel < 5)
            {
                if (!Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].isHave)
                {
                    if (this.isChannelBtn)
                    {
                        string str = string.Empty;
                        // Weapon 3 of players 0 to 2 is sold for money by SDK id, so its label
                        // reads the price from ReadData. Other weapons read diamond prices from
                        // weaponPrices at index curWeaponI - 1.
                        if ((this.curWeaponI == 3) && (this.curPlayerI < 3))
                        {
                            if (this.UnlockBtn.gameObject.activeSelf)
                            {
                                str = "<size=33>" + ReadData.self.DicData[UiMgr.Self.weaponSelectPanel.WeaponSdkId[this.curPlayerI]].Price + "</size>元";
                            }
                        }
                        else if (this.UnlockBtn.gameObject.activeSelf)
                        {
                            str = UiMgr.Self.weaponSelectPanel.weaponPrices[this.curPlayerI].Price[this.curWeaponI - 1] + "钻石";
                        }
                        this.PriceMoney.transform.GetComponent<Text>().text = str + "购买";
                    }
                    else
                    {
                        this.PriceMoney.transform.GetComponent<Text>().text = "解锁";
                    }
                    if ((this.curWeaponI == 3) && (this.curPlayerI < 3))
                    {
                        if (this.UnlockBtn.gameObject.activeSelf)
                        {
                            this.unlockTips.text =
                                string.Format(
                                    "价格：{0}元", ReadData.self.DicData[UiMgr.Self.weaponSelectPanel.WeaponSdkId[this.curPlayerI]].Price);
                        }
                    }
                    else
                    {
                        this.priceMoneyTF.gameObject.SetActive(true);
                        this.priceDiamondTF.gameObject.SetActive(false);
                        if (this.UnlockBtn.gameObject.activeSelf)
                        {
                            this.unlockTips.text = string.Format("价格：{0}钻石", UiMgr.Self.weaponSelectPanel.weaponPrices[this.curPlayerI].Price[this.curWeaponI - 1]);
                        }
                    }
                }
                else
                {
                    // The single-step cost is UpgradeCosts[level - 1]: a level 1 weapon pays entry
                    // 0 in coins, and a level 3 weapon pays entry 2 in diamonds.
                    this.upGradeCost = UiMgr.Self.playerWeaponCosts[this.curPlayerI].oneWeaponCosts[this.curWeaponI - 1].UpgradeCosts[this.curWeaponLevel - 1];
                    if (this.curWeaponLevel <= 1)
                    {
                        this.UpgradeNum.text = "<size=21>" + this.upGradeCost + "</size>金币";
                    }
                    else
                    {
                        this.UpgradeNum.text = "<size=21>" + this.upGradeCost + "</size>钻石";
                    }
                    // The one-key total sums UpgradeCosts from index max(1, level - 1) to the end,
                    // so the coin step at index 0 is never included. With four entries c0..c3,
                    // level 1 or 2 sums c1+c2+c3, and level 4 sums c3 alone.
                    this.OneKeyCost = 0;
                    int num = (this.curWeaponLevel <= 1) ? 1 : (this.curWeaponLevel - 1);
                    for (int i = num; i < UiMgr.Self.playerWeaponCosts[this.curPlayerI].oneWeaponCosts[this.curWeaponI - 1].UpgradeCosts.Length;
                        i++)
                    {
                        this.OneKeyCost += UiMgr.Self.playerWeaponCosts[this.curPlayerI].oneWeaponCosts[this.curWeaponI - 1].UpgradeCosts[i];
                    }
                    this.OneKeyMoney.text = this.OneKeyCost + "钻石";
                    this.onekeyTips.text = string.Format("{0}钻石一键进阶", this.OneKeyCost);
                }
            }
            // Each tip is shown only when its button ended up active above.
            this.unlockTips.gameObject.SetActive(false);
            this.onekeyTips.gameObject.SetActive(false);
            if (this.UnlockBtn.gameObject.activeSelf)
            {
                this.unlockTips.gameObject.SetActive(true);
            }
            if (this.OneKeyTF.gameObject.activeSelf)
            {
                this.onekeyTips.gameObject.SetActive(true);
            }
            // Every object in goHide is hidden on each refresh, and the diamond price holder is
            // put back at a fixed local position.
            foreach (GameObject item in this.goHide)
            {
                item.SetActive(false);
            }
            this.priceDiamondTF.localPosition = new Vector3(0f, 7f, 0f);
        }

        /// <summary>
        /// Common feedback after any successful purchase or upgrade. It refreshes weapon effects
        /// only while the select panel is open, recomputes fighting power, plays the upgrade sound,
        /// and reopens upSuccessPanel, deactivating it first if it is already shown.
        /// </summary>
        private void ShowSuccess()
        {
            if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf)
            {
                UiMgr.Self.weaponSelectPanel.moveWeapon.SetWeaponEffects();
            }
            UiMgr.Self.setFightingPower();
            Data.self.SetPlayEffectAC(UiMgr.Self.upGradeAudioClip);
            if (UiMgr.Self.upSuccessPanel.gameObject.activeSelf)
            {
                UiMgr.Self.upSuccessPanel.gameObject.SetActive(false);
            }
            UiMgr.Self.upSuccessPanel.showUp(false);
        }

        /// <summary>
        /// Spends OneKeyCost at once. If diamonds are short, it shows the confirmation panel for
        /// the shortfall pack regardless of IsSecondSure, unlike UpgradeWeapon.
        /// </summary>
        private void upMaxLevel()
        {
            if (!this.ConsumeDiamondCost(this.OneKeyCost, true))
            {
                int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(this.OneKeyCost - (int) Data.self.saveDiamond);
                UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                SecondSure.self.setProperty(secondSureType.Diamond,
                    UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), delegate { this.DiamonBuy(sdkId, this.OneKeyCost, true); });
            }
        }

        /// <summary>
        /// Upgrade click: level 1 pays with coins and any other level with diamonds, each falling
        /// back to a pack purchase for the shortfall. For example, with a 500-coin cost and 200
        /// coins saved, GetCoinSdkId receives 300.
        /// </summary>
        private void UpgradeWeapon(GameObject _listener, object _args, params object[] _params)
        {
            this.GetValue();
            if (this.curWeaponLevel == 1)
            {
                if (!this.ConsumeCoinCost())
                {
                    this.sdkId =
                        UiMgr.Self.mallCenter.commonGoods.GetCoinSdkId(this.upGradeCost - (int) Data.self.saveCoin);
                    if (UiMgr.Self.IsSecondSure)
                    {
                        UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                        SecondSure.self.setProperty(secondSureType.Gold,
                            UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(this.sdkId),
                            delegate { this.CoinBuy(this.sdkId); });
                    }
                    else
                    {
                        this.CoinBuy(this.sdkId);
                    }
                }
            }
            else if (!this.ConsumeDiamondCost(this.upGradeCost, false))
            {
                this.sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(this.upGradeCost - (int) Data.self.saveDiamond);
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    SecondSure.self.setProperty(secondSureType.Diamond,
                        UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(this.sdkId),
                        delegate { this.DiamonBuy(this.sdkId, this.upGradeCost, false); });
                }
                else
                {
                    this.DiamonBuy(this.sdkId, this.upGradeCost, false);
                }
            }
        }

        /// <summary>
        /// Binds the three click handlers and caches the pricing mode that ShowBtn reads.
        /// </summary>
        private void Awake()
        {
            EventTriggerListener.Get(this.unLock).SetEventHandle(EnumTouchEventType.OnClick, this.UnlockWeapon,
                new object[0]);

            EventTriggerListener.Get(this.upgrade).SetEventHandle(EnumTouchEventType.OnClick, this.UpgradeWeapon,
                new object[0]);

            EventTriggerListener.Get(this.oneKey).SetEventHandle(EnumTouchEventType.OnClick, this.OneKeyAdvance,
                new object[0]);

            if (UiMgr.Self.isStringentPrice)
            {
                this.isChannelBtn = true;
            }
            else
            {
                this.isChannelBtn = false;
            }
        }

        /// <summary>
        /// Chooses the payment route by weapon index. Below 3 it uses the diamond price. Index 3
        /// uses the money SDK for players 0 to 2 and diamonds for the rest. Any higher index does
        /// nothing.
        /// </summary>
        private void BuyWeapon()
        {
            this.GetValue();
            if (this.curWeaponI < 3)
            {
                int WeaponPrice = UiMgr.Self.weaponSelectPanel.weaponPrices[this.curPlayerI].Price[this.curWeaponI - 1];
                this.DiamondBuiedWeapon(WeaponPrice, this.curWeaponI);
            }
            else if (this.curWeaponI == 3)
            {
                if (this.curPlayerI < 3)
                {
                    int sdkId = UiMgr.Self.weaponSelectPanel.WeaponSdkId[this.curPlayerI];
                    this.RMBBuiedWeapon(sdkId, this.curWeaponI);
                }
                else
                {
                    int price =
                        UiMgr.Self.weaponSelectPanel.weaponPrices[this.curPlayerI].Price[this.curWeaponI - 1];
                    this.DiamondBuiedWeapon(price, this.curWeaponI);
                }
            }
        }

        /// <summary>
        /// Refreshes on every activation so the buttons reflect changes made while the object was
        /// inactive.
        /// </summary>
        private void OnEnable()
        {
            this.ShowBtn();
        }

        /// <summary>
        /// Calls ShowBtn when the player, the selected weapon, its level or its owned flag differs
        /// from the cached copy. This is how payment callbacks and MoveWeapon's saved selection
        /// reach the buttons.
        /// </summary>
        private void Update()
        {
            if ((this.curPlayerI != Data.self.curPlayerI) ||
                (this.curWeaponI != Data.self._savePlayers[Data.self.curPlayerI].weaponI) ||
                (this.curWeaponLevel !=
                 Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[
                     Data.self._savePlayers[Data.self.curPlayerI].weaponI].weaponLevel) ||
                (this.IsHave != Data.self._savePlayers[this.curPlayerI].saveWeapons[this.curWeaponI].isHave))
            {
                this.ShowBtn();
            }
        }
    }
}
