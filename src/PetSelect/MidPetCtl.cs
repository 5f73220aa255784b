/*
 * Runs the pet selection carousel and the buy and upgrade buttons beneath it. MidPetCtl holds the
 * selected pet index, tempSelectNum, shows one avatar at a time and tweens the petFather strip to
 * that index; left and right clicks or horizontal drags step the index with wrap-around. PetCtlBtn
 * polls that index and the saved pet level every frame and switches between buy, upgrade, one-key
 * and max-level buttons. It charges coins, pet food or diamonds through Data, and goes to a
 * Payment purchase when the player is short. After each successful buy or upgrade it saves and
 * calls showAvatar again, so the other views refresh. PetBagCtl shows its petBag only once saved
 * chapter progress reaches 2.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace PetSelect
{
    public class MidPetCtl : MonoBehaviour
    {
        /// <summary>
        /// Parent of all avatars. Its local X is tweened to showMove * index, so each avatar index
        /// sits one showMove step along the strip.
        /// </summary>
        public RectTransform petFather;
        public Transform[] petAvatar;
        /// <summary>
        /// showMove is the X distance per index; moveTm is the tween duration in seconds.
        /// </summary>
        public float showMove, moveTm;
        [System.NonSerialized]
        public int tempSelectNum;
        int petLevel;
        /// <summary>
        /// Stays false until Start has run. Unity calls OnEnable before Start, so the first enable
        /// only picks the index and leaves the display to Start; later enables refresh the display
        /// themselves.
        /// </summary>
        bool IsDoEnable;
        public GameObject left, right;
        float LastMousePositionX;// 上次按下的時候滑鼠的X軸位置

        /// <summary>
        /// Click handlers are bound once here, so re-enabling the object does not register them
        /// again.
        /// </summary>
        void Awake()
        {
            EventTriggerListener.Get(left).SetEventHandle(EnumTouchEventType.OnClick, selectLeft);
            EventTriggerListener.Get(right).SetEventHandle(EnumTouchEventType.OnClick, selectRight);
            IsDoEnable = false;
        }

        // Use this for initialization
        void Start()
        {
            showAvatar(tempSelectNum);
            IsDoEnable = true;
        }
        void OnEnable()
        {
            // When no popup is allowed, the saved pet is restored, and a negative saved index
            // becomes 0. Otherwise a random pet is picked.
            if (!UiMgr.Self.IsCanPopUp)
            {
                tempSelectNum = Data.self.savePetI < 0 ? 0 : (int)Data.self.savePetI;
            }
            else
            {
                // The integer overload of Random.Range excludes its upper bound, so this gives 0,
                // 1, 2 or 3.
                tempSelectNum = UnityEngine.Random.Range(0, 4);
            }

            if (IsDoEnable)
            {
                showAvatar(tempSelectNum);
            }
            // A pet that is already owned (saved level above 0) goes straight to GotoFight as soon
            // as the panel opens.
            if (Data.self.savePetLevels[tempSelectNum] > 0)
                UiMgr.Self.petSelectPanel.fight.GotoFight(this.gameObject, null);
        }
        /// <summary>
        /// Steps to the next pet. Past the last index it wraps to 0 and first jumps the strip to
        /// -showMove, so the tween to 0 moves in the same direction as an ordinary step. Example: 4
        /// avatars and showMove 100 give 3 -&gt; 0, a jump to -100, then a tween to 0.
        /// </summary>
        void selectRight(GameObject _listener, object _args, params object[] _params)
        {
            petAvatar[tempSelectNum].gameObject.SetActive(false);
            tempSelectNum += 1;
            if (tempSelectNum > petAvatar.Length - 1)
            {
                tempSelectNum = 0;
                petFather.localPosition = new Vector3(-showMove, 0, 0);
            }
            showAvatar(tempSelectNum);
        }

        /// <summary>
        /// Steps to the previous pet. Below 0 it wraps to the last index and first jumps the strip
        /// to showMove * Length, one step beyond the target. Example: 4 avatars and showMove 100
        /// give 0 -&gt; 3, a jump to 400, then a tween to 300.
        /// </summary>
        void selectLeft(GameObject _listener, object _args, params object[] _params)
        {
            petAvatar[tempSelectNum].gameObject.SetActive(false);
            tempSelectNum -= 1;
            if (tempSelectNum < 0)
            {
                tempSelectNum = petAvatar.Length - 1;
                petFather.localPosition = new Vector3(showMove * petAvatar.Length, 0, 0);
            }
            showAvatar(tempSelectNum);
        }

        /// <summary>
        /// Central refresh used by clicks, drags, head buttons and purchases. It hides every
        /// avatar, shows the chosen one, fires backForthMove (PetProperty hooks its refresh onto
        /// that), tweens the strip, recomputes fighting power and plays this pet's voice clip.
        /// SetUpdate(true) makes the tween run on unscaled time, so it still moves while
        /// Time.timeScale is 0.
        /// </summary>
        public void showAvatar(int num)
        {
            tempSelectNum = num;
            hidePetAvatar();
            petAvatar[tempSelectNum].gameObject.SetActive(true);
            UiMgr.Self.petSelectPanel.petProperty.backForthMove.Move();
            petFather.DOLocalMoveX(showMove * tempSelectNum, moveTm).SetUpdate(true);
            UiMgr.Self.setFightingPower();
            Data.self.SetPlaySpeakAC(UiMgr.Self.petAudioClip[num]);
        }

        void hidePetAvatar()
        {
            for (int i = 0; i < petAvatar.Length; i++)               
            {
                petAvatar[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Records the X position where a drag starts. On Android only a single-finger touch
        /// counts; other platforms use the mouse position.
        /// </summary>
        public void SetBeginDrag(BaseEventData baseEventData)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                LastMousePositionX = Input.mousePosition.x;
            }
        }
        // 正在拖曳畫面
        public void SetDrag(BaseEventData baseEventData)
        {
            // On each drag event, the X movement since the previous event is compared with 100
            // pixels. A move of +100 or more goes to selectLeft and -100 or less goes to
            // selectRight. The reference X is then reset, so only a fast swipe switches pets.
            // Example: last X 200 and current X 310 give offset 110, so selectLeft runs. On
            // Android with other than one touch, nothing happens.
            float offset = 0;// 每幀之差
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.touchCount == 1)
                {
                    Touch t = Input.GetTouch(0);
                    offset = t.position.x - LastMousePositionX;
                    if (offset >= 100)
                    {
                        selectLeft(this.gameObject, null);
                    }
                    else if (offset <= -100)
                    {
                        selectRight(this.gameObject, null);
                    }
                    LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {// 自IPhone測試
                offset = Input.mousePosition.x - LastMousePositionX;
                if (offset >= 100)
                {
                    selectLeft(this.gameObject, null);
                }
                else if (offset <= -100)
                {
                    selectRight(this.gameObject, null);
                }
                LastMousePositionX = Input.mousePosition.x;
            }

        }
    }


}
/// <summary>
/// Hides petBag first so that the early return leaves it hidden. It is shown only when
/// savePassChapterI is 2 or more.
/// </summary>
public class PetBagCtl : MonoBehaviour
{
    public Transform petBag;
    void OnEnable()
    {
        petBag.gameObject.SetActive(false);
        if (Data.self.savePassChapterI < 2)
        {
            return;
        }
        petBag.gameObject.SetActive(true);
    }
}


namespace PetSelect
{
    public class PetCtlBtn : MonoBehaviour
    {
        /// <summary>
        /// Diamond price for raising the selected pet to its maximum level at once; upMaxLevel
        /// charges it through ConsumeDiamondCost with isOneKey true.
        /// </summary>
        const int OneKeyCost = 888;
        public Transform SummonTF, upLevelTF, fullLevelTF, OneKeyTF;
        public bool isChannelBtn;
        public Text CoinCost, BuyCost;
        /// <summary>
        /// Upgrade cost row for the selected pet. GetValue fills it, and showBtn reads it.
        /// </summary>
        upPetNeedCost cost;
        public Text unlockTips, onekeyTips;
        public GameObject[] goHide;
        /// <summary>
        /// The -1 sentinels never match a real index or level until GetValue has run.
        /// </summary>
        int tempSelectNum = -1;
        int petLevel = -1;

        /// <summary>
        /// Filled in by showBtn for the current level. Advance, ConsumeCoinCost and the purchase
        /// callbacks charge these values.
        /// </summary>
        int upCostCoin, upCostPetFood;
        int upGradeDiomandCost;
        public GameObject unLock, upgrade, oneKey;
        void Awake()
        {
            EventTriggerListener.Get(unLock).SetEventHandle(EnumTouchEventType.OnClick, summon);
            EventTriggerListener.Get(upgrade).SetEventHandle(EnumTouchEventType.OnClick, Advance);
            EventTriggerListener.Get(oneKey).SetEventHandle(EnumTouchEventType.OnClick, OneKeyAdvance);
            // Overrides the inspector value. When true, the locked-pet button shows the price;
            // when false, it shows an unlock label.
            if (UiMgr.Self.isStringentPrice)//是这个渠道，才需要分析这个函数
            {
                isChannelBtn = true;
            }
            else
            {
                isChannelBtn = false;
            }
        }

        void OnEnable()
        {
            showBtn();
        }

        void Update()
        {
            // Rebuilds the buttons when the selection moves or when the selected pet's saved level
            // changes, for example after a payment callback.
            if (tempSelectNum != UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum || petLevel != Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum])
                showBtn();
        }
        /// <summary>
        /// Caches the index, level and cost row. Every click handler calls it first, so costs match
        /// the pet shown at click time.
        /// </summary>
        void GetValue()
        {
            tempSelectNum = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            petLevel = Data.self.savePetLevels[tempSelectNum];
            cost = UiMgr.Self.upPetCost[tempSelectNum];
        }
        void showBtn()
        {
            GetValue();
            OneKeyTF.gameObject.SetActive(false);
            // Level 0 or below means locked, so only the buy button shows. Between 1 and maxLevel
            // - 1, upgrade and one-key show. Level maxLevel or above shows the full-level marker.
            if (petLevel <= 0)
            {
                SummonTF.gameObject.SetActive(true);
                upLevelTF.gameObject.SetActive(false);
                fullLevelTF.gameObject.SetActive(false);
                BuyCost.text = "<size=33>" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].Price.ToString() + "</size>元购买";
            }
            else if (petLevel > 0 && petLevel < cost.maxLevel)
            {
                SummonTF.gameObject.SetActive(false);
                upLevelTF.gameObject.SetActive(true);
                fullLevelTF.gameObject.SetActive(false);
                OneKeyTF.gameObject.SetActive(true);
                // The coin cost grows linearly. Example: coinBase 100, coinAddWithLevel 50 and
                // level 3 give 250.
                upCostCoin = cost.coinBase + petLevel * cost.coinAddWithLevel;
                CoinCost.text = "<size=22>" + upCostCoin.ToString() + "</size>金币";
                // Pet food and diamond costs grow geometrically by costCliff per level and are
                // truncated to int. Example: petFoodBase 10, costCliff 2 and level 3 give 10 * 2^2
                // = 40; at level 1 the cost is the base.
                upCostPetFood = (int)(cost.petFoodBase * Mathf.Pow(cost.costCliff, petLevel - 1));
                upGradeDiomandCost = (int)(cost.diamondBase * Mathf.Pow(cost.costCliff, petLevel - 1));
            }
            else
            {
                SummonTF.gameObject.SetActive(false);
                upLevelTF.gameObject.SetActive(false);
                fullLevelTF.gameObject.SetActive(true);
            }
            unlockTips.gameObject.SetActive(false);//注意：必须在这里先被屏蔽，要不然上面已经出现了字体价格属性，那么两个字体重叠一起渲染就比较溜
            onekeyTips.gameObject.SetActive(false);
            // Each tip is switched back on only for the button that is now visible.
            if (SummonTF.gameObject.activeSelf)
            {
                unlockTips.gameObject.SetActive(true);
            }
            if (OneKeyTF.gameObject.activeSelf)
            {
                onekeyTips.gameObject.SetActive(true);
            }
            // For a locked pet, this overwrites the BuyCost text set above according to
            // isChannelBtn. The tip always shows the price of this pet's product from DicData.
            if (petLevel <= 0)
            {
                if (isChannelBtn)
                {
                    BuyCost.text = "<size=33>" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].Price + "</size>元购买";
                }
                else
                {
                    BuyCost.text = "解锁";
                }
                unlockTips.text = string.Format("价格：{0}元", ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].Price);
            }

            foreach (GameObject go in goHide)
            {
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Plays the click sound and starts the real-money purchase for the selected pet.
        /// </summary>
        void summon(GameObject _listener, object _args, params object[] _params)
        {

            GetValue();
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);

            buyPet();
        }

        /// <summary>
        /// First tries to pay with coins and pet food. If that fails, SetUsePetFood returning 2
        /// opens the upgrade panel, and returning 1 buys exactly the missing coins (upCostCoin -
        /// saveCoin) and then retries. Any other result does nothing.
        /// </summary>
        void Advance(GameObject _listener, object _args, params object[] _params)
        {
            GetValue();
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);

            if (!ConsumeCoinCost())
            {
                if (Data.self.SetUsePetFood(upCostCoin, upCostPetFood) == 2)
                {
                    UiMgr.Self.petSelectPanel.upgradepanel.gameObject.SetActive(true);

                }
                else if (Data.self.SetUsePetFood(upCostCoin, upCostPetFood) == 1)  //代表完全没有碎片
                {

                    //yk220的时候，加入收费点击升级
                    int sdkId = UiMgr.Self.mallCenter.commonGoods.GetCoinSdkId(upCostCoin - Data.self.saveCoin);
                    // With IsSecondSure on, a confirmation dialog shows the price first and runs
                    // CoinBuy only on confirm.
                    if (UiMgr.Self.IsSecondSure)
                    {
                        UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                        SecondSure.self.setProperty(secondSureType.Gold, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () => { CoinBuy(sdkId); });
                    }
                    else
                    {
                        CoinBuy(sdkId);
                    }
                }

            }

        }
        /// <summary>
        /// On payment success it credits the purchased goods, logs the charge and retries the
        /// upgrade with the cached costs.
        /// </summary>
        public void CoinBuy(int sdkId)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                ChargeLog _charge = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(_charge);

                ConsumeCoinCost();
            });
        }
        /// <summary>
        /// SetUsePetFood returning 0 counts as paid. The level then goes up by one, the spend is
        /// logged and saved, and success is shown. On any other result nothing changes and false is
        /// returned.
        /// </summary>
        bool ConsumeCoinCost()
        {

            if (Data.self.SetUsePetFood(upCostCoin, upCostPetFood) == 0)
            {
                Data.self.savePetLevels[tempSelectNum]++;
                ConsumeLog con = new ConsumeLog(ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId, 2, upCostCoin, 4, ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId, Data.self.savePetLevels[tempSelectNum]);
                Logment.self.setConsumeLog(con);
                Data.self.SetSaveData();
                showSuccess(false);
                return true;
            }
            return false;
        }
        void upgradeByDiamond()
        {
            GetValue();
            int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(upGradeDiomandCost - Data.self.saveDiamond);
            if (!ConsumeDiamondCost(upGradeDiomandCost, false))
            {
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    SecondSure.self.setProperty(secondSureType.Diamond, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () => { DiamondBuy(sdkId); });
                }
                else
                {
                    DiamondBuy(sdkId);
                }
            }

        }
        private void DiamondBuy(int sdkId)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                ChargeLog _charge = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(_charge);
                ConsumeDiamondCost(upGradeDiomandCost, false);
            });
        }
        /// <summary>
        /// Spends diamondCost if Data accepts it. Normal mode adds one level. One-key mode sets the
        /// level straight to the pet's maxLevel and writes a detailed consume log. Both modes save
        /// and show success; on failure nothing changes.
        /// </summary>
        private bool ConsumeDiamondCost(int diamondCost, bool isOneKey)
        {
            if (Data.self.SetUseDiamond(diamondCost))
            {
                if (!isOneKey)
                {
                    Data.self.savePetLevels[tempSelectNum]++;
                    ConsumeLog con = new ConsumeLog(ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId, 1, diamondCost, 4, ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId, Data.self.savePetLevels[tempSelectNum]);
                    Logment.self.setConsumeLog(con);
                }
                else
                {
                    Data.self.savePetLevels[tempSelectNum] = UiMgr.Self.upPetCost[tempSelectNum].maxLevel;
                    ConsumeLog log = new ConsumeLog();
                    log.itemID = 48;
                    // Chapter indices are logged 1-based.
                    log.capterLevel = UiMgr.Self.gamePanel.gameObject.activeSelf ? Data.self.curChapterI + 1 : -9999;
                    log.capterMaxLevel = Data.self.GetMaxUnlockChapterI() + 1;
                    log.ConsumeCardNum = 1;
                    log.consumeDiamond = diamondCost;
                    log.consumeItem = "3_48_5_" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId + "_" + Data.self._savePlayers[Data.self.curPlayerI].level + "_1";
                    log.uiPos = (int)LogUiPos.pet;
                    Logment.self.setConsumeLog(log);
                }
                Data.self.SetSaveData();
                showSuccess(false);
                return true;
            }
            return false;
        }
        void OneKeyAdvance(GameObject _listener, object _args, params object[] _params)
        {
            GetValue();
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[2]);
            upMaxLevel();
        }
        /// <summary>
        /// Tries to pay OneKeyCost diamonds. If short, it buys the missing amount, optionally after
        /// confirmation, and retries in the payment callback. Example: 500 diamonds held means
        /// asking for a product covering 388.
        /// </summary>
        void upMaxLevel()
        {

            if (!ConsumeDiamondCost(OneKeyCost, true))
            {
                int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(OneKeyCost - Data.self.saveDiamond);
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    SecondSure.self.setProperty(secondSureType.Diamond, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () => {
                        Payment.self.SetBuy(sdkId, () =>
                        {
                            UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                            ChargeLog _charge = new ChargeLog(sdkId, 0);
                            Logment.self.setCharge(_charge);
                            ConsumeDiamondCost(OneKeyCost, true);
                        });
                    });
                }
                else
                {
                    Payment.self.SetBuy(sdkId, () =>
                    {
                        UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                        ChargeLog _charge = new ChargeLog(sdkId, 0);
                        Logment.self.setCharge(_charge);
                        ConsumeDiamondCost(OneKeyCost, true);
                    });
                }
            }

        }
        void buyPet()
        {
            // The product id and pet index are captured now, so the callback credits the pet that
            // was paid for even if the player switched pets meanwhile.
            int sdkId = UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum];
            int petI = tempSelectNum;

            Payment.self.SetBuy(sdkId, () => {
                buyPetBack(petI);
                ChargeLog _charge = new ChargeLog(sdkId, 1);
                Logment.self.setCharge(_charge);
            });
        }

        void buyPetBack(int petI)
        {
            // Unlocks the bought pet by raising its level from 0. It jumps to the fight only if
            // that pet is still selected.
            Data.self.savePetLevels[petI]++;
            if (petI == tempSelectNum)
                UiMgr.Self.petSelectPanel.fight.GotoFight(this.gameObject, null);
            showSuccess(true);
            Data.self.SetSaveData();

        }

        /// <summary>
        /// Refreshes power, plays the upgrade sound and re-shows the avatar. For upgrades, it
        /// closes an already open success panel before showUp.
        /// </summary>
        void showSuccess(bool isSummon)
        {

            UiMgr.Self.setFightingPower();

            Data.self.SetPlayEffectAC(UiMgr.Self.upGradeAudioClip);
            UiMgr.Self.petSelectPanel.midPetCtl.showAvatar(tempSelectNum);
            if (!isSummon)
            {

                if (UiMgr.Self.upSuccessPanel.gameObject.activeSelf)
                {
                    UiMgr.Self.upSuccessPanel.gameObject.SetActive(false);
                }
                UiMgr.Self.upSuccessPanel.showUp(false);
            }
        }
    }
}
