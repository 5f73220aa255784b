/*
 * Sells a bundle for SdkId. openPanel logs the page visit, records isPopOther and activates the
 * panel; OnEnable pushes a back action onto UiMgr's PanelAction list and OnDisable pops the last
 * entry, so the two stay paired. A successful payment applies the rewards, logs the charge and
 * closes the panel.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class CzPanel : MonoBehaviour
{
    [SerializeField] int SdkId;
    public GameObject close, buy;
    bool isPopOther;
    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(new Action(() =>
        {
            Back(gameObject, null, null);
        }));
        if (!isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.BagAudioClip);
        }
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "超值礼包界面";
        log.GoalPage = "购买按钮";
        log.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(log);
        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }

    void Buy()
    {
        Payment.self.SetBuy(SdkId,
        () =>
        {
            DataProcess();
            ChargeLog log = new ChargeLog(SdkId, 0);
            Logment.self.setCharge(log);
            this.gameObject.SetActive(false);
        }
        );
    }

    public static void DataProcess()
    {
        //数据处理
        Data.self.saveBuyCzLib = true;
        // Being static, this needs no panel instance; it saves once after all three changes, then
        // refreshes the bag display only while the role select panel is open.
        Data.self.saveDiamond += 50;
        Data.self.saveCoin += 8888;
        Data.self.SetSaveData();

        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
        }
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);
        // A panel popped from another flow also calls ShowGift(false) on close; one opened with
        // openPanel(false) just closes.
        if (isPopOther)
        {
            UiMgr.Self.ShowGift(false);
        }
    }

    public void openPanel()
    {
        openPanel(true);
    }
    public void openPanel(bool isPopOther)
    {
        // isPopOther must be set before SetActive, since OnEnable reads it to decide whether to
        // play the bag voice clip.
        this.isPopOther = isPopOther;
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = UiMgr.Self.GetCurPage();
        log.GoalPage = "超值礼包";
        log.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(log);
        this.gameObject.SetActive(true);
    }
}
