/*
 * Shows the cost of upgrading the pet chosen in the pet select panel and upgrades it with
 * diamonds. Every time the panel is enabled, showBtn reads the selected pet index and its saved
 * level, then works out the coin, food and diamond costs from that pet's cost entry. A diamond
 * upgrade spends diamonds right away when it can. Otherwise it starts a real-money diamond
 * purchase and retries the spend once the payment callback fires. A successful spend raises the
 * saved level, logs it, hides the panel and plays the success feedback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PetSelect
{
    public class upgradePanel : MonoBehaviour
    {
        public Text CoinCost;                   //花费金币
        public Text FoodCost;                   //食物花费   
        public Text FoodNum;                    //拥有食物数量
        public Text DiamondCost;                //花费钻石

        public Text NameText;                   //宠物名字
        public GameObject close; //关闭

        public GameObject goCapter;                 // 去往关卡
        public GameObject upgradeBy;                //钻石升级

        /// <summary>
        /// Cost entry for the selected pet; it is reloaded by showBtn each time the panel opens.
        /// </summary>
        private upPetNeedCost cost; //宠物升级需要的消耗数量

        private int upCostCoin;                  //升级的金币消耗
        private int upCostPetFood;                //升级的食物数量
        /// <summary>
        /// Diamond price computed by showBtn; both the spend and the shortfall purchase read this
        /// cached value.
        /// </summary>
        private int upGradeDiomandCost;            //钻石升级的钻石消耗
        private int tempSelectNum = -1;            //选中编号
        private int petLevel = -1;                 //选中宠物等级
        void Awake()
        {
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Close);
            EventTriggerListener.Get(goCapter).SetEventHandle(EnumTouchEventType.OnClick, GoCapter);
            EventTriggerListener.Get(upgradeBy).SetEventHandle(EnumTouchEventType.OnClick, upgradeByDiamond);
        }

        void OnEnable()
        {
            showBtn();
        }

        void showBtn()
        {
            // The selection is read only here, so the pet select panel must set tempSelectNum
            // before this panel is enabled.
            tempSelectNum = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            petLevel = Data.self.savePetLevels[tempSelectNum];
            cost = UiMgr.Self.upPetCost[tempSelectNum];
            NameText.text = "升级" + UiMgr.Self.petSelectPanel.petProperty.Names[tempSelectNum].ToString();
            FoodNum.text = "当前拥有：" + Data.self.savePetFood.ToString();
            // Linear coin cost: with coinBase 100, coinAddWithLevel 50 and level 3, the cost is
            // 100 + 3 * 50 = 250.
            upCostCoin = cost.coinBase + petLevel * cost.coinAddWithLevel;
            CoinCost.text = upCostCoin.ToString();
            // Geometric cost: with petFoodBase 10, costCliff 2 and level 3, the cost is 10 * 2^2 =
            // 40; at level 1 the exponent is 0, so the cost is the base. The int cast drops any
            // fraction.
            upCostPetFood = (int)(cost.petFoodBase * Mathf.Pow(cost.costCliff, petLevel - 1));
            FoodCost.text = upCostPetFood.ToString();
            upGradeDiomandCost = (int)(cost.diamondBase * Mathf.Pow(cost.costCliff, petLevel - 1));
            DiamondCost.text = upGradeDiomandCost.ToString() + "钻石升级";
        }

        void GoCapter(GameObject _listener, object _args, params object[] _params)
        {
            this.gameObject.SetActive(false);
            UiMgr.Self.petSelectPanel.gameObject.SetActive(false);
            UiMgr.Self.CapterPanelTF.capterTF.goBossChapter();
        }

        /// <summary>
        /// 钻石进行升级
        /// </summary>
        void upgradeByDiamond(GameObject _listener, object _args, params object[] _params)
        {
            // The pack id is picked from the shortfall before the spend is tried; for example, a
            // cost of 300 with 120 held asks for a pack covering 180. The id is only used if the
            // spend fails.
            int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(upGradeDiomandCost - (int)Data.self.saveDiamond);

            if (!ConsumeDiamondCost())
            {
                // With second confirmation on, the payment starts only after the player accepts
                // the confirm dialog, which shows the pack's price.
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    SecondSure.self.setProperty(secondSureType.Diamond,
                        UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () =>
                        {
                            Payment.self.SetBuy(sdkId, () =>
                            {
                                // The bought diamonds are credited before ConsumeDiamondCost runs,
                                // so the retried spend can succeed.
                                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);

                                var ch = new ChargeLog(sdkId);
                                Logment.self.setCharge(ch);
                                ConsumeDiamondCost();
                            });
                        });
                }
                else
                {
                    Payment.self.SetBuy(sdkId, () =>
                    {
                        UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);

                        var ch = new ChargeLog(sdkId);
                        Logment.self.setCharge(ch);
                        ConsumeDiamondCost();
                    });
                }

            }
        }

        bool ConsumeDiamondCost()
        {
            // If SetUseDiamond reports failure, nothing is changed and the caller falls back to
            // buying diamonds.
            if (Data.self.SetUseDiamond(upGradeDiomandCost))
            {
                // The level is raised and saved before logging, so levelOrStage below records the
                // new level.
                Data.self.savePetLevels[tempSelectNum]++;
                Data.self.SetSaveData();

                var GoodsId = ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId;
                var num = 1;
                var payCoun = upGradeDiomandCost;
                // Type 4 matches the pet entry in the consume type list in PickUpPanel.
                var consumeType = 4;
                var NameId = ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId;
                var levelOrStage = Data.self.savePetLevels[tempSelectNum];

                ConsumeLog cl = new ConsumeLog(GoodsId, num, payCoun, consumeType, NameId, levelOrStage);
                Logment.self.setConsumeLog(cl);

                this.gameObject.SetActive(false);
                showSuccess();
                return true;
            }

            return false;
        }

        void Close(GameObject _listener, object _args, params object[] _params)
        {
            this.gameObject.SetActive(false);
        }

        void showSuccess()
        {
            UiMgr.Self.setFightingPower();
            Data.self.SetPlayEffectAC(UiMgr.Self.upGradeAudioClip);
            UiMgr.Self.petSelectPanel.midPetCtl.showAvatar(tempSelectNum);
            // The success panel is switched off first, so showUp always starts from an inactive
            // panel.
            if (UiMgr.Self.upSuccessPanel.gameObject.activeSelf)
            {
                UiMgr.Self.upSuccessPanel.gameObject.SetActive(false);
            }
            UiMgr.Self.upSuccessPanel.showUp(false);
        }
    }
}
