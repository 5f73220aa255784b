/*
 * Shop panel for coin and diamond packs. Awake wires the close button and a buy button per pack
 * id. OnEnable and OnDisable push and pop this panel on UiMgr's position and back-action lists and
 * pause the game while the game panel is open. CommonGoods supplies amounts and prices, picks a
 * pack large enough to cover a shortfall, and credits the save only after a payment callback
 * fires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Mall
{
    /// <summary>
    /// 商城：金币钻石包（计费点1-2金币，3-5、29钻石），子物体 close 与 goods+计费点
    /// </summary>
    public class MallCenter : MonoBehaviour
    {
        [NonSerialized]
        public CommonGoods commonGoods = new CommonGoods();
        [NonSerialized]
        public GameObject ParentObj;

        void Awake()
        {
            // The close button and each pack button are found by child name, so the hierarchy must
            // contain "close" and "goods" followed by each id.
            EventTriggerListener.Get(transform.Find("close").gameObject).SetEventHandle(EnumTouchEventType.OnClick, Back);
            SetGoods(CommonGoods.coinIds, "金币 ");
            SetGoods(CommonGoods.diamondIds, "钻石 ");
        }

        //每个包的按钮：显示数量和价格，点击购买
        void SetGoods(int[] ids, string unit)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                GameObject goods = transform.Find("goods" + ids[i]).gameObject;
                int[] num = commonGoods.GetPriceOfGoods(ids[i]);
                // Label reads amount, unit, then price; for id 29 this gives 3888 followed by the
                // diamond unit and its price in yuan.
                goods.GetComponentInChildren<Text>().text = num[0] + unit + num[1] + "元";
                // The pack id is registered as the extra argument, so BuyGoods reads it back from
                // _params[0].
                EventTriggerListener.Get(goods).SetEventHandle(EnumTouchEventType.OnClick, BuyGoods, ids[i]);
            }
        }

        void OnEnable()
        {
            // The entries pushed here are popped from the end in OnDisable, so panels must close
            // in the reverse order they opened for the lists to stay matched.
            UiMgr.Self.UiPos.Add(LogUiPos.shopPanel);
            UiMgr.Self.PanelAction.Add(() => Back(gameObject, null));
            // 游戏中打开时暂停
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                TimeScale.SetPause(true);
            }
            UiMgr.Self.ShowGift(true);
        }

        void OnDisable()
        {
            // The Count checks keep removal from throwing when the lists are already empty.
            if (UiMgr.Self.UiPos.Count >= 1)
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            if (UiMgr.Self.PanelAction.Count >= 1)
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            // Unpauses only while the game panel is active, mirroring the condition in OnEnable.
            if (UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                TimeScale.SetPause(false);
            }
        }

        /// <summary>
        /// 打开商城，FromObj 隐藏，关闭商城时再显示
        /// </summary>
        public void OpenMallPanel(GameObject FromObj)
        {
            PageLog pageLog = new PageLog();
            pageLog.type = 2;
            pageLog.OriPage = UiMgr.Self.GetCurPage();
            pageLog.GoalPage = "商城";
            pageLog.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(pageLog);

            // Remembering the caller lets Back reactivate it; a null FromObj means nothing is
            // restored on close.
            ParentObj = FromObj;
            if (ParentObj != null)
            {
                ParentObj.SetActive(false);
            }
            gameObject.SetActive(true);
        }

        void Back(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
            gameObject.SetActive(false);
            if (ParentObj != null)
            {
                ParentObj.SetActive(true);
                // Clearing the reference stops a later close from reopening the same panel.
                ParentObj = null;
            }
        }

        //购买金币钻石包，付费成功才发放
        void BuyGoods(GameObject _listener, object _args, params object[] _params)
        {
            int sdkId = (int)_params[0];
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
            // Coins or diamonds are granted and the charge is logged only inside the success
            // callback, so a failed or cancelled payment grants nothing.
            Payment.self.SetBuy(sdkId, () =>
            {
                commonGoods.CoinDiamondBuyBack(sdkId);
                ChargeLog chargeLog = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(chargeLog);
            });
        }
    }

    /// <summary>
    /// 金币钻石包：数量为 ReadData 的 level（29 为 3888，同 MissionOrderCensor），价格为 Price
    /// </summary>
    public class CommonGoods
    {
        public static readonly int[] coinIds = { 1, 2 };
        public static readonly int[] diamondIds = { 3, 4, 5, 29 };

        //补足差额的最小金币包
        public int GetCoinSdkId(int num)
        {
            return GetSdkId(coinIds, num);
        }

        //补足差额的最小钻石包
        public int GetDiamondSdkId(int num)
        {
            return GetSdkId(diamondIds, num);
        }

        //[0] 数量 [1] 价格（元）
        public int[] GetPriceOfGoods(int sdkId)
        {
            // Price is cast to int, so any fractional part is dropped from both the label and the
            // returned value.
            return new int[] { GetNum(sdkId), (int)ReadData.self.DicData[sdkId].Price };
        }

        //付费成功后发放
        public void CoinDiamondBuyBack(int sdkId)
        {
            // Any id not in coinIds is credited as diamonds.
            if (Array.IndexOf(coinIds, sdkId) >= 0)
            {
                Data.self.saveCoin += GetNum(sdkId);
            }
            else
            {
                Data.self.saveDiamond += GetNum(sdkId);
            }
            // Saves right after crediting so the purchase persists.
            Data.self.SetSaveData();
        }

        // 包按数量从小到大排列，都不够时取最大的
        int GetSdkId(int[] ids, int num)
        {
            // Returns the first pack whose amount covers num. For example, with pack amounts 1000
            // and 5000, a need of 3000 picks the second, and a need of 8000 falls through to the
            // last id.
            for (int i = 0; i < ids.Length; i++)
            {
                if (GetNum(ids[i]) >= num)
                {
                    return ids[i];
                }
            }
            return ids[ids.Length - 1];
        }

        int GetNum(int sdkId)
        {
            // Id 29 uses the fixed amount 3888; every other id reads level from the data table.
            return sdkId == 29 ? 3888 : ReadData.self.DicData[sdkId].level;
        }
    }
}
