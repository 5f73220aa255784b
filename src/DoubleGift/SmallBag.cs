/*
 * Offers the paid bag in the DoubleGift chain: Get starts purchase sdkId through Payment, and the
 * callback it passes grants coins and diamonds, saves, closes the chain and logs the charge.
 */
using UnityEngine;

namespace DoubleGift
{
    public class SmallBag : MonoBehaviour
    {
        public GameObject close;
        public GameObject get;

        int sdkId = 27;

        private void Awake()
        {
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Close);
            EventTriggerListener.Get(get).SetEventHandle(EnumTouchEventType.OnClick, Get);
        }
        void OnEnable()
        {
            // Re-allows back while this bag shows, overriding the parent's block; the pushed
            // action closes the whole chain, and OnDisable pops it.
            UiMgr.Self.isCanBack = true;
            UiMgr.Self.PanelAction.Add(() =>
            {
                Close(gameObject, null);
            });
        }
        void OnDisable()
        {
            if (UiMgr.Self.PanelAction.Count > 0)
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
        void Get(GameObject _listener, System.Object _args, params object[] _params)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                Data.self.saveCoin += 2888;
                Data.self.saveDiamond += 20;
                // Once set, ShowFreeBag0 returns false, so the chain is no longer offered.
                Data.self.saveBuyThLib = true;
                Data.self.SetSaveData();
                UiMgr.Self.PlayAfterBuy();
                UiMgr.Self.doubleGift.gameObject.SetActive(false);
                // Refreshes the role select bag display only when that panel is open.
                if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
                {
                    UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
                }
                ChargeLog log = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(log);
            });
        }
        void Close(GameObject _listener, System.Object _args, params object[] _params)
        {
            UiMgr.Self.doubleGift.gameObject.SetActive(false);
        }
    }
}
