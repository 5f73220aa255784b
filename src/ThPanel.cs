/*
 * Shows the special offer pack panel and grants its contents once a purchase completes. The flow
 * matches the pet pack panel: openPanel records the popup flag, logs the page and activates the
 * panel. The buy button calls Payment.self.SetBuy with a callback that runs the static
 * DataProcess, logs the charge and hides the panel.
 */
using UnityEngine;

public class ThPanel : MonoBehaviour 
{
    [SerializeField]
    private int SdkId;

    public GameObject close;
    public GameObject buy;
    private bool isPopOther;//是否弹窗出的礼包

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }

    void OnEnable()
    {
        // OnDisable removes the newest PanelAction entry, so this close action is removed only if
        // panels close in reverse opening order.
        UiMgr.Self.PanelAction.Add(() => Back(gameObject));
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

    //购买特惠礼包
    private void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        PageLog pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "特惠礼包界面";
        pageLog.GoalPage = "购买按钮";
        pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);

        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }

    void Buy()
    {
        Payment.self.SetBuy(SdkId, () =>
        {
            DataProcess();
            ChargeLog chargeLog = new ChargeLog(SdkId,0);
            Logment.self.setCharge(chargeLog);
            gameObject.SetActive(false);
        });

    }

    public static void DataProcess()
    {
        // Setting the flag also hides ThLibBtn on its next frame.
        Data.self.saveBuyThLib = true;
        Data.self.saveDiamond += 20;
        Data.self.saveCoin += 2888;
        // Saves the flag and both currency increases together.
        Data.self.SetSaveData();

        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
        }
    }

	//关闭面板
	void Back(GameObject _listener, object _args = null, params object[] _params)
	{
        gameObject.SetActive(false);

        // A popup opening hands control back to UiMgr's gift flow when closed.
        if (isPopOther)
        {
            UiMgr.Self.ShowGift(false);
        }
	}

	public void openPanel()
	{
		openPanel (true);
	}

	public void openPanel(bool isPopOther){

		this.isPopOther = isPopOther;

		PageLog pageLog = new PageLog ();
		pageLog.type = 2;
		pageLog.OriPage = UiMgr.Self.GetCurPage();
		pageLog.GoalPage = "特惠礼包";
		pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);
        gameObject.SetActive(true);
	}
}
