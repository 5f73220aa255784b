/*
 * Runs the upgrade panel for the selected role. Each frame it compares its cached role index,
 * level, evolved flag and skin flag with the saved data. When any of them differs, it re-reads
 * them and switches between the unlock, upgrade, evolve and full-level buttons and their price
 * texts. Clicks spend coins or diamonds from saved data; if the balance is short, a paid currency
 * purchase starts, right away or after a confirm dialog, and its success callback credits the
 * currency and retries the same spend. A successful spend raises the level, saves, logs and plays
 * the success effect, and the next Update refreshes the buttons.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace RoleSelect
{
    public class UpgradeBtn : MonoBehaviour
    {
        [System.Serializable]
        public class upCost
        {    //升级花费
            public int CoinBase;                        //初始
            public int CoinAddWithLevel;                //随着等级增加 
            public int DiamondBase;                      //初始
            public int DiamondAddWithLevel;             //随着等级增加 
            /// <summary>
            /// Levels at or above this value use the diamond formula. The diamond cost counts
            /// levels from here, so at exactly this level it equals DiamondBase.
            /// </summary>
            public int CoinBecomeDiamondLevel;           //当升到某等级开始使用钻石升级
        }
        public upCost[] upGradeNeed;
        
        int RoleMaxlevel;
        /// <summary>
        /// True once the level reaches the role's CoinBecomeDiamondLevel. It picks diamond rather
        /// than coin pricing and spending in setUpCost and UpgradePlayer.
        /// </summary>
        bool isUpTransformLevel= false;
        /// <summary>
        /// Cached copies of the saved flags; Update compares them with Data.self to detect when the
        /// buttons must be rebuilt.
        /// </summary>
        bool isCurNew = false;
        bool isBuySkin = false;

        public GameObject Upgrade;                  //升级按钮            
        public GameObject Unlock;                   //解锁按钮            
        public GameObject evolve;                  //进化按钮            
        public Transform lockCost;                  //解锁购买花费
        public Transform evolveCost;                  //进化花费
        public GameObject FullLevel;                //升满级按钮
        public GameObject OneKeyBtn;                //一键进阶按钮
        /// <summary>
        /// Overwritten in Start from UiMgr.isStringentPrice. When true, the unlock button shows a
        /// money price instead of the plain unlock label.
        /// </summary>
        public bool isChannelBtn;
        public Text NeedText;                       //升级花费
        public Text unlockTips;                       //解锁提示
        public Text evolveTips;                       //进化提示
        public Text onekeyTips;                       //一键进阶提示
        public Image imgTOneKey;
        public Transform UpgradeEffect;              //升级出现的动效

        [System.NonSerialized]
        public Transform EffectClone = null;         //升级克隆出来的动效

        public Transform OneKeyTF;
        public Transform UpgradeTF;
        public GameObject[] goHide;      

        /// <summary>
        /// Payment ids used by BuyPlayer: XC_SdkID for role 1, XG_SdkID for role 2, and GB_SdkID
        /// for any other role.
        /// </summary>
        public int XC_SdkID;
        public int XG_SdkID;
        public int GB_SdkID;
        /// <summary>
        /// Gift-pack payment ids, read at the role number minus one, so role 1 reads entry 0. They
        /// are used for price texts while gift packs can be bought, for every role except 3.
        /// </summary>
        public int[] bagsSdkID;

        /// <summary>
        /// Both start at -1, so the first Update always sees a change and builds the buttons.
        /// </summary>
        int curPlayerI = -1;                        //之前的玩家编号
        int curPlayerLevel = -1;                    //之前的等级
        /// <summary>
        /// Filled by setUpCost. The Consume methods spend whichever value was last computed, so the
        /// refresh for the current level must have run first.
        /// </summary>
        int upCostCoin = 0;                     //升级所需的金币
        int upCostDiamond = 0;                  //升级所需的钻石
        int UpTenLevelCostDiomand = 0;

        void Start()
        {
            // Handlers are registered once. Each handler calls GetValue itself instead of trusting
            // the cached fields.
            EventTriggerListener.Get(Upgrade).SetEventHandle(EnumTouchEventType.OnClick, UpgradePlayer);
            EventTriggerListener.Get(Unlock).SetEventHandle(EnumTouchEventType.OnClick, BuyPlayer);
            EventTriggerListener.Get(OneKeyBtn).SetEventHandle(EnumTouchEventType.OnClick, OneKeyAdvance);
            EventTriggerListener.Get(evolve).SetEventHandle(EnumTouchEventType.OnClick, BuySkin);

            if (UiMgr.Self.isStringentPrice)
            {
                isChannelBtn = true;
            }
            else
            {
                isChannelBtn = false;
            }
                

        }


        void Update()
        {
            // On the first frame curPlayerI is -1, so the first test is true and the later ones,
            // including the one indexing with the cached curPlayerI, are never evaluated.
            if (curPlayerI != Data.self.curPlayerI ||
                curPlayerLevel != (int)Data.self._savePlayers[Data.self.curPlayerI].level ||
                isCurNew != Data.self.isCurNew ||
                isBuySkin != (bool)Data.self._savePlayers[curPlayerI].isBuySkin )
            {//只有当玩家编号、等级或进化状态变化时调节按钮显示
                SetBtnShow();
            }
        }


        //取得数值
        void GetValue()
        {
            curPlayerI = Data.self.curPlayerI;
            curPlayerLevel = (int)Data.self._savePlayers[curPlayerI].level;
            RoleMaxlevel = UiMgr.Self.PlayerProperty[curPlayerI].RoleMaxlevel;
            // Example: with CoinBecomeDiamondLevel 20, level 19 gives false (coins) and level 20
            // gives true (diamonds).
            isUpTransformLevel = curPlayerLevel < upGradeNeed[curPlayerI].CoinBecomeDiamondLevel ? false : true;
            isCurNew = Data.self.isCurNew;
            isBuySkin = (bool)Data.self._savePlayers[curPlayerI].isBuySkin;
        }


        //按钮显示控制
        public void SetBtnShow()
        {
            GetValue();

            UpgradeTF.gameObject.SetActive(true);

            // Level 0 or below means the role is not owned, so only the unlock button and its
            // price are shown.
            if (curPlayerLevel <= 0)
            {
                Upgrade.gameObject.SetActive(false);
                Unlock.gameObject.SetActive(true);
                FullLevel.gameObject.SetActive(false);
                evolve.gameObject.SetActive(false);
                OneKeyTF.gameObject.SetActive(false);
                if (isChannelBtn)
                {
                    float price = 0f;
                    // Role 3 always uses its own role payment price. Other roles use the gift-pack
                    // price while gift packs can be bought.
                    if (curPlayerI != 3 && UiMgr.Self .IsCanBuyPlayerGift )
                    {
                        price = ReadData.self.DicData[bagsSdkID[curPlayerI - 1]].Price;
                    }
                    else
                    {
                        price = ReadData.self.DicData [UiMgr.Self.roleSelectPanel .player_sdkId [curPlayerI ]].Price; 
                    }
                    // The size tag enlarges only the price number in front of the purchase label.
                    lockCost.transform.GetComponent<Text>().text = "<size=33>" +price+"</size>元购买";
                    
                }
                else
                {
                    lockCost.transform.GetComponent<Text>().text = "解锁";
                }

                if (curPlayerI != 3 && UiMgr.Self.IsCanBuyPlayerGift)
                {
                    unlockTips.text = string.Format("价格：{0}元",ReadData.self.DicData[bagsSdkID[curPlayerI - 1]].Price);
                }
                else
                {
                    unlockTips.text = string.Format("价格：{0}元", ReadData.self.DicData[UiMgr.Self .roleSelectPanel .player_sdkId [curPlayerI ]].Price);
                }
                    

            }
            else if (curPlayerLevel > 0 && curPlayerLevel < RoleMaxlevel)
            {
                Unlock.gameObject.SetActive(false);
                FullLevel.gameObject.SetActive(false);

                // The evolved form is selected but the skin is not bought, so the evolve button
                // replaces upgrading.
                if (isCurNew && !(bool)Data.self._savePlayers[curPlayerI].isBuySkin)
                {
                    Upgrade.gameObject.SetActive(false);
                    OneKeyTF.gameObject.SetActive(false);
                    evolve.gameObject.SetActive(true);
                }
                else
                {
                    Upgrade.gameObject.SetActive(true);
                    OneKeyTF.gameObject.SetActive(true);
                    evolve.gameObject.SetActive(false);
                }

                // Runs after the button states are set, so its check of evolve.activeSelf sees the
                // state chosen just above.
                setUpCost();

            }
            else
            {
                // At or above the max level no upgrading is offered. The evolve button can still
                // appear when the evolved skin is missing.
                Unlock.gameObject.SetActive(false);
                Upgrade.gameObject.SetActive(false);
                OneKeyTF.gameObject.SetActive(false);

                if (isCurNew && !(bool)Data.self._savePlayers[curPlayerI].isBuySkin)
                {
                    FullLevel.gameObject.SetActive(false);
                    evolve.gameObject.SetActive(true);
                    // Called so that the evolve price texts are filled while the evolve button is
                    // active.
                    setUpCost();
                }
                else
                {
                    FullLevel.gameObject.SetActive(true);
                    evolve.gameObject.SetActive(false);
                }

            }

            // All tips are hidden first, then each is shown only if its button ended up active.
            // This keeps them in step with whichever branch ran above.
            unlockTips.gameObject.SetActive(false);
            evolveTips.gameObject.SetActive(false);
            onekeyTips.gameObject.SetActive(false);

            if (Unlock.activeSelf)
            {
                unlockTips.gameObject.SetActive(true);
            }
            if (evolve.activeSelf)
            {
                evolveTips.gameObject.SetActive(true);
            }
            if (OneKeyTF.gameObject.activeSelf)
            {
                onekeyTips.gameObject.SetActive(true);
            }

            // Every object listed in goHide is hidden on each refresh, whatever the role state.
            foreach (GameObject g in goHide)
            {
                g.SetActive(false);
            }

            imgTOneKey.rectTransform.localPosition = new Vector3(0f, 7.2f, 0f);

        }
        /// <summary>
        /// Unlock click. Roles 1 and 2 open their gift panel while gift packs can be bought, and
        /// otherwise pay directly with their fixed id. Every other role always pays with GB_SdkID.
        /// </summary>
        void BuyPlayer(GameObject _listener, object _args, params object[] _params)
        {
            GetValue();

            if (curPlayerI == 1)
            {

                if (!UiMgr.Self.IsCanBuyPlayerGift)
                {
                    Buy(XC_SdkID, curPlayerI);
                }
                else
                {
                    UiMgr.Self.xcPanel.OpenPanel(false);
                }

            }
            else if (curPlayerI == 2)
            {
                if (!UiMgr.Self.IsCanBuyPlayerGift)
                {
                    Buy(XG_SdkID, curPlayerI);
                }
                else
                {
                    UiMgr.Self.xgPanel.OpenPanel(false);
                }
                    
            }
            else
            {
                Buy(GB_SdkID, curPlayerI);

            }
        }

        /// <summary>
        /// The role is granted only in the success callback, which then logs the charge with the
        /// value 0.
        /// </summary>
        void Buy(int sdkid, int playerI)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
            Payment.self.SetBuy(sdkid, () =>
            {
                DataProcess(playerI);

                ChargeLog chargeLog = new ChargeLog(sdkid, 0);
                Logment.self.setCharge(chargeLog);

            });
        }


        /// <summary>
        /// Static, so it works from a role number alone. It lifts a level of 0 or below to 1 and
        /// never lowers an owned level. It saves after any branch, then reshows the role if the
        /// select panel is open and the game panel is not.
        /// </summary>
        static public void DataProcess(int playerI)
        {
            if (playerI == 1)
            {
                if ((int)Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = (ObscuredInt)1;
                }
                Data.self.addSP(Data.Temp_SP.XC);
                Data.self.addSP(Data.Temp_SP.CM);
                UiMgr.Self.PlayBuyAudio(1);

            }
            else if (playerI == 2)
            {
                if ((int)Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = (ObscuredInt)1;
                }
                Data.self.addSP(Data.Temp_SP.XG);
                Data.self.addSP(Data.Temp_SP.PT);
                UiMgr.Self.PlayBuyAudio(2);
            }
            else
            {//黑涛购买后的回调
                if ((int)Data.self._savePlayers[3].level <= 0)
                {
                    Data.self._savePlayers[3].level = (ObscuredInt)1;
                }
                Data.self._savePlayers[3].saveWeapons[1].isHave = true;

                if (UiMgr.Self.CapterPanelTF.gameObject.activeSelf)
                {
                    UiMgr.Self.CapterPanelTF.gbzsBtn.showGB();
                }
                if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
                {
                    UiMgr.Self.roleSelectPanel.showAniHT();
                }
            }
            Data.self.SetSaveData();
            if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf
                && !UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(playerI, false);
            }
        }

        public void BuySkin(GameObject _listener, object _args, params object[] _params)
        {
            DiamondSkin();
        }

        /// <summary>
        /// Tries to pay for the skin from the diamond balance first. If short, it buys the missing
        /// diamonds after a confirm dialog when IsSecondSure is set, or straight away otherwise.
        /// </summary>
        void DiamondSkin()
        {

            if (!ConsumeDiamondBuySkin())
            {

                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);

                    // The diamond pack is picked from the shortfall. Example: a skin price of 300
                    // with 120 held asks for a pack covering 180.
                    int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(UiMgr.Self.roleSelectPanel.skinPrice[Data.self.curPlayerI] - (int)Data.self.saveDiamond);

                    UiMgr.Self.secondSurePanel.setProperty(secondSureType.Diamond, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () =>
                    {
                        DiamonBuySkin();
                    }
                    );
                }
                else
                {
                    DiamonBuySkin();
                }

            }


        }

        /// <summary>
        /// Returns false and changes nothing when SetUseDiamond refuses the spend. On success it
        /// marks the skin bought, saves, reshows the role and logs consume type 1 at place 1.
        /// </summary>
        bool ConsumeDiamondBuySkin()
        {
            int num = UiMgr.Self.roleSelectPanel.skinPrice[curPlayerI];

            if (Data.self.SetUseDiamond(num))
            {
                // Update sees this flag change on the next frame and swaps the evolve button back
                // to upgrade or full level.
                Data.self._savePlayers[curPlayerI].isBuySkin = true;
                Data.self.SetSaveData();
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(curPlayerI);

                //消费日志记录
                {
                    int itemId = UiMgr.Self.roleSelectPanel.skinItemId[curPlayerI];
                    int consumeType = 1;
                    int itemCount = num;
                    int consumePlace = 1;
                    int itemUnlock = UiMgr.Self.roleSelectPanel.skinItemId[curPlayerI];
                    int itemLevel = 1;
                    ConsumeLog consumeLog = new ConsumeLog(itemId, consumeType, itemCount, consumePlace, itemUnlock, itemLevel);
                    Logment.self.setConsumeLog(consumeLog);
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Order in the callback: the bought diamonds are credited and the charge logged before the
        /// skin purchase retries against the new balance.
        /// </summary>
        void DiamonBuySkin()
        {
            int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(UiMgr.Self.roleSelectPanel.skinPrice[curPlayerI] - (int)Data.self.saveDiamond);
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);

                ChargeLog chargeLog = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(chargeLog);

                ConsumeDiamondBuySkin();

            });
        }

        /// <summary>
        /// Upgrade click. It re-reads state and steps the tutorial when relevant, then spends coins
        /// or diamonds according to the current level; a short balance leads to a currency purchase
        /// that retries the spend.
        /// </summary>
        void UpgradePlayer(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);

            GetValue();

            // A pending tutorial on the Dead step is hidden as soon as the player upgrades.
            if (UiMgr.Self.teachPanel.isTeaching 
                && UiMgr.Self.teachPanel.curTeachEnum == TeachPanel.TeachEnum.Dead)
            {//提升技能的过程中。隐藏教学
                UiMgr.Self.teachPanel.SetHideLastTeach();
            }
            //判断是否提升技能引导
            if ( (int)Data.self.savePassChapterI < 1)
            {
                if (UiMgr.Self.teachPanel.isTeaching
                    && UiMgr.Self.teachPanel.curTeachEnum == TeachPanel.TeachEnum.PlayerUp)
                {//提升技能的过程中。隐藏教学
                    Data.self.saveIsPlayerUp = true;
                    Data.self.SetSaveData();
                    UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.PlayerUp);
                    Data.self.SetPlaySpeakAC(UiMgr.Self.SelectRoleAudioClip);
                    UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.SecondCapter);
                }
                else
                {
                    UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.SecondCapter);
                }
            }

            if (isUpTransformLevel)
            {//使用钻石升级
                if (!ConsumeDiamondCost())
                {
                    
                    // The pack is sized by the shortfall. Example: a cost of 50 diamonds with 20
                    // held asks for a pack covering 30.
                    int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(upCostDiamond - (int)Data.self.saveDiamond);
                    if (UiMgr.Self.IsSecondSure)
                    {
                        UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                        SecondSure.self.setProperty(secondSureType.Diamond, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () =>
                            {
                                DiamondBuy(sdkId);
                            }
                        );
                    }
                    else
                    {
                        DiamondBuy(sdkId);
                    }
                }
            }
            else
            {//使用金币升级
                if (!ConsumeCoinCost())
                {
                    // Same shortfall rule for coins: a cost of 300 with 120 held asks for a coin
                    // pack covering 180.
                    int sdkId = UiMgr.Self.mallCenter.commonGoods.GetCoinSdkId(upCostCoin - (int)Data.self.saveCoin);
                    if (UiMgr.Self.IsSecondSure)
                    {
                        UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                        SecondSure.self.setProperty(secondSureType.Gold, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () =>
                        {
                            CoinBuy(sdkId);
                        }
                        );
                    }
                    else
                    {
                        CoinBuy(sdkId);
                    }
                }
            }
        }

        /// <summary>
        /// The purchased diamonds are credited before ConsumeDiamondCost retries, so the retry sees
        /// the new balance.
        /// </summary>
        void DiamondBuy(int sdkId)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);

                ChargeLog chargeLog = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(chargeLog);

                ConsumeDiamondCost();

            });
        }

        /// <summary>
        /// Same order as DiamondBuy: credit the coins, log the charge, then retry the coin spend.
        /// </summary>
        void CoinBuy(int sdkId)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);

                ChargeLog chargeLog = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(chargeLog);

                ConsumeCoinCost();

            });
        }

        /// <summary>
        /// Spends upCostCoin, raises the level by one, saves, and logs consume type 2 at place 4
        /// with the new level. Returns false without changes if SetUseCoin refuses the spend.
        /// </summary>
        bool ConsumeCoinCost()
        {
            if (Data.self.SetUseCoin(upCostCoin))
            {
                Data.self._savePlayers[curPlayerI].level++;
                Data.self.SetSaveData();

                //消费日志记录
                {
                    int itemId = UiMgr.Self.roleSelectPanel.PlayerItemId[curPlayerI];
                    int consumeType = 2;
                    int itemCount = upCostCoin;
                    int consumePlace = 4;
                    int itemUnlock = UiMgr.Self.roleSelectPanel.PlayerItemId[curPlayerI];
                    int itemLevel = (int)Data.self._savePlayers[Data.self.curPlayerI].level;
                    ConsumeLog consumeLog = new ConsumeLog(itemId, consumeType, itemCount, consumePlace, itemUnlock, itemLevel);
                    Logment.self.setConsumeLog(consumeLog);
                }

                // Every fifth level counts as an advance. Example: going from 9 to 10 gives 10 % 5
                // == 0, so true; level 11 passes false.
                if ((int)Data.self._savePlayers[Data.self.curPlayerI].level % 5 == 0)
                {
                    showAdvanceSuccess(true);
                }
                else
                {
                    showAdvanceSuccess(false);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Diamond counterpart of ConsumeCoinCost: it spends upCostDiamond and logs consume type 1.
        /// The level, save and fifth-level rule are the same.
        /// </summary>
        bool ConsumeDiamondCost()
        {
            if (Data.self.SetUseDiamond(upCostDiamond))
            {
                Data.self._savePlayers[curPlayerI].level++;
                Data.self.SetSaveData();
                //消费日志记录
                {
                    int itemId = UiMgr.Self.roleSelectPanel.PlayerItemId[curPlayerI];
                    int consumeType = 1;
                    int itemCount = upCostDiamond;
                    int consumePlace = 4;
                    int itemUnlock = UiMgr.Self.roleSelectPanel.PlayerItemId[curPlayerI];
                    int itemLevel = (int)Data.self._savePlayers[curPlayerI].level;
                    ConsumeLog consumeLog = new ConsumeLog(itemId, consumeType, itemCount, consumePlace, itemUnlock, itemLevel);
                    Logment.self.setConsumeLog(consumeLog);
                }

                if((int)Data.self._savePlayers[Data.self.curPlayerI].level % 5 == 0)
                {
                    showAdvanceSuccess(true);
                }
                else
                {
                    showAdvanceSuccess(false);
                }

                return true;
            }
            return false;
        }

        void setUpCost()
        {
            GetValue();
            if (isUpTransformLevel)
            {
                // Example: DiamondBase 10, DiamondAddWithLevel 5, threshold 20 and level 23 give
                // 10 + 3 * 5 = 25 diamonds.
                upCostDiamond = upGradeNeed[curPlayerI].DiamondBase + (curPlayerLevel - upGradeNeed[curPlayerI].CoinBecomeDiamondLevel) * upGradeNeed[curPlayerI].DiamondAddWithLevel;
                NeedText.text = upCostDiamond.ToString() + "钻石";
            }
            else
            {
                // Example: CoinBase 100, CoinAddWithLevel 50 and level 4 give 100 + 4 * 50 = 300
                // coins.
                upCostCoin = upGradeNeed[curPlayerI].CoinBase + (curPlayerLevel) * upGradeNeed[curPlayerI].CoinAddWithLevel;
                NeedText.text = upCostCoin.ToString() + "金币";
            }

            // The skin price is written only while the evolve button is active; SetBtnShow sets
            // that state before calling this.
            if (evolve.gameObject.activeSelf)
            {
                evolveCost.GetComponent<Text>().text = "<size=28>" +UiMgr.Self.roleSelectPanel.skinPrice[Data.self.curPlayerI] +"</size>钻石";
                evolveTips.text = string.Format("价格：{0}钻石", UiMgr.Self.roleSelectPanel.skinPrice[Data.self.curPlayerI]);
            }

        }

        /// <summary>
        /// One-key advance is always a paid purchase with a fixed payment id. No coin or diamond
        /// balance is checked.
        /// </summary>
        void OneKeyAdvance(GameObject _listener, object _args, params object[] _params)
        {
            GetValue();
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[2]);

            int sdkId = 10;
            {
                upMaxLevel(sdkId);
            }
        }
        /// <summary>
        /// Max level is granted only in the success callback, which logs the charge with the value
        /// 50.
        /// </summary>
        void upMaxLevel(int sdkId)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                OneKeyAdvanceCallBack();

                ChargeLog chargeLog = new ChargeLog(sdkId, 50);
                Logment.self.setCharge(chargeLog);
            });
        }

        /// <summary>
        /// Sets the level to RoleMaxlevel as cached by the last GetValue. Update then sees the
        /// level change and switches to the full-level button.
        /// </summary>
        void OneKeyAdvanceCallBack()
        {
            Data.self._savePlayers[curPlayerI].level = RoleMaxlevel;
            Data.self.SetSaveData();

            showAdvanceSuccess(true);
        }

        /// <summary>
        /// Shared success path for every upgrade. isAdv is true for every fifth level and for
        /// one-key advance. An already open success panel is closed before showUp is called.
        /// </summary>
        void showAdvanceSuccess(bool isAdv)
        {
            ShowEffect();
            UiMgr.Self.setFightingPower();
            //audioplay
            Data.self.SetPlaySpeakAC(UiMgr.Self.roleSelectPanel.GreatAudioClip);
            if (UiMgr.Self.upSuccessPanel.gameObject.activeSelf)
            {
                UiMgr.Self.upSuccessPanel.gameObject.SetActive(false);
            }
            UiMgr.Self.upSuccessPanel.showUp(isAdv);



        }

        /// <summary>
        /// Keeps a single live clone: the previous effect is destroyed before a new one is parented
        /// here and its renderers' depth is set against the role select panel.
        /// </summary>
        void ShowEffect()
        {
            if (EffectClone)
            {
                Destroy(EffectClone.gameObject);
            }
            EffectClone = Instantiate(UpgradeEffect) as Transform;
            EffectClone.SetParent(this.transform, false);
            UiDepth.self.SetChangeRendersDepth(UiMgr.Self.roleSelectPanel.GetComponent<RectTransform>(),EffectClone.GetComponentsInChildren<Renderer>());
        }

        /// <summary>
        /// Removes the effect clone so it does not remain while this panel is disabled.
        /// </summary>
        void OnDisable()
        {
            if (EffectClone)
            {
                Destroy(EffectClone.gameObject);
            }
        }




    }
}
