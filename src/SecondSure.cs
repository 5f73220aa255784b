/*
 * Confirm dialog for purchases. A caller fills the message, button text and yes/no callbacks, then
 * activates the object. While enabled, it pushes a back action onto UiMgr.PanelAction and pops the
 * last entry when disabled. Confirm hides the dialog and runs the yes callback, except that Gold
 * and Diamond prompts open the mall instead while GetIsShowGongGao is true.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SecondSure : MonoBehaviour
{
    public Text ConstText;
    public Text SureText;

    [NonSerialized]
    public Action actionSure;
    [NonSerialized]
    public Action actioNo;
    /// <summary>
    /// Set in Awake, so it points at the last instance that woke.
    /// </summary>
    public static SecondSure self;
    public GameObject close;
    public GameObject sure;

    secondSureType ssType;

    void Awake()
    {
        self = this;
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, OnBack);
        EventTriggerListener.Get(sure).SetEventHandle(EnumTouchEventType.OnClick, OnSure);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(() =>
        {
            OnBack(this.gameObject, null);
        });
    }

    void OnDisable()
    {
        // Pops only the top entry, which is expected to be the one pushed in OnEnable. The count
        // check avoids removing from an empty list.
        if (UiMgr.Self.PanelAction.Count >= 1)
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
    }

    /// <summary>
    /// num[0] is the quantity and num[1] the price, as the texts below use them.
    /// </summary>
    public void setProperty(secondSureType sst, int[] num, Action act, Action actno = null)
    {
        ssType = sst;

        switch (ssType)
        {
            case secondSureType.Gold:
                ConstText.text = "金币不足，是否确认花费 " + num[1] + " 元购买 " + num[0] + "金币";
                break;
            case secondSureType.Diamond:
                ConstText.text = "钻石不足，是否确认花费 " + num[1] + " 元购买 " + num[0] + "钻石";
                break;
            case secondSureType.Shield:
                ConstText.text = "是否花费 " + num[1] + " 元购买 " + num[0] + "个潜力爆发？";
                break;
            case secondSureType.Strength:
                ConstText.text = "是否花费 " + num[1] + " 钻石购买 " + num[0] + "点体力？";
                break;
        }

        // The Strength prompt costs diamonds, so its button shows only a buy label instead of a
        // money price.
        if (ssType != secondSureType.Strength)
        {
            SureText.text = "<size=35>" + num[1] + "</size><size=33>元购买</size>";
        }
        else
        {
            SureText.text = "<size=38>购买</size>";
        }

        actionSure = act;
        actioNo = actno;
    }

    public void setDownloadByCarrierDataNetwork(string s, Action act, Action actno = null)
    {
        ssType = secondSureType.BigCharge;

        ConstText.text = s;
        SureText.text = "<size=35>50</size><size=33>元购买</size>";
        actionSure = act;
        actioNo = actno;
    }

    void OnSure(GameObject _listener, object _args, params object[] _params)
    {
        // Hiding first runs OnDisable, which pops the back action before any callback runs.
        this.gameObject.SetActive(false);

        if (AldeniaManager.self.GetIsShowGongGao())
        {
            if (ssType == secondSureType.Gold || ssType == secondSureType.Diamond)
            {
                UiMgr.Self.mallCenter.OpenMallPanel(null);
                return;
            }
        }

        // Unlike actioNo, actionSure is invoked without a null check, so every caller must supply
        // act.
        actionSure.Invoke();
    }

    void OnBack(GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);
        if (actioNo != null)
            actioNo.Invoke();
    }
}
