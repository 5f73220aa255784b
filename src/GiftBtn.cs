/*
 * Forwards clicks from Close and Buy, wired in Awake, to Exit and Buy on
 * UiMgr.Self.popupGiftPanel; the buttons keep no state of their own.
 */
using UnityEngine;

public class GiftBtn : MonoBehaviour
{
    public GameObject Close;
    public GameObject Buy;
    void Awake()
    {
        EventTriggerListener.Get(Close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(Buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }

    void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        UiMgr.Self.popupGiftPanel.Buy();
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        UiMgr.Self.popupGiftPanel.Exit();

    }
}
