/*
 * Shows the super gift pack panel and grants its contents once a purchase completes. The flow
 * follows the other pack panels: OpenPanel records the popup flag, logs the page and activates the
 * panel. The buy button calls Payment.self.SetBuy with a callback that runs the static
 * DataProcess, logs the charge and hides the panel. Unlike the pet pack panel, it also pauses game
 * time while shown over the game panel.
 */
using UnityEngine;

public class SGPanel : MonoBehaviour 
{
	[SerializeField]
	private int SdkId;

    public GameObject close;
    public GameObject buy;
    private bool isPopOther;//是否弹窗出的礼包
    [System.NonSerialized]
    public bool beShowSg = false;

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }

    void OnEnable()
    {
        // Pausing only when the game panel is active, and undoing it under the same test in
        // OnDisable, keeps menu use from changing time scale.
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(true);
        }
        UiMgr.Self.PanelAction.Add(() => Back(gameObject));
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(false);
        }
    }

    //购买大礼包
    private void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        PageLog pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "人物大礼包界面";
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
        // Players 1 to 3 become owned at level 1; levels already above zero are left as they are.
        if (Data.self._savePlayers[1].level <= 0)
        {
            Data.self._savePlayers[1].level = 1;
        }
        if (Data.self._savePlayers[2].level <= 0)
        {
            Data.self._savePlayers[2].level = 1;
        }
        if (Data.self._savePlayers[3].level <= 0)
        {
            Data.self._savePlayers[3].level = 1;
        }

        // Plays the buy audio and redraws the current role only on the role select screen outside
        // a game.
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf && !UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            UiMgr.Self.PlayBuyAudio(Data.self.curPlayerI);
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(Data.self.curPlayerI, false);
        }

        // Assumes player 3 has at least two weapon slots.
        Data.self._savePlayers[3].saveWeapons[1].isHave = true;
        Data.self.saveSuperbigBag = true;
        Data.self.addSP(Data.Temp_SP.XC);
        Data.self.addSP(Data.Temp_SP.CM);
        Data.self.addSP(Data.Temp_SP.XG);
        Data.self.addSP(Data.Temp_SP.PT);
        // Saves once after every flag and addSP call so all of them persist together.
        Data.self.SetSaveData();

        // Refreshes the pack display on whichever select screen is open, then the pack buttons on
        // the death and win screens.
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
        }
        else if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf)
        {
            UiMgr.Self.weaponSelectPanel.bagsCtl.SetBagShow();
        }
        if (UiMgr.Self.deadTop.gameObject.activeSelf)
        {
            UiMgr.Self.deadTop.deadPanel.sg_petbagTF.showBtn();
        }
        if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
        {
            UiMgr.Self.GameWinPanelTF.sg_petbagsTF.showBtn();
        }

    }

	//关闭面板
	void Back(GameObject _listener, object _args = null, params object[] _params)
	{
		gameObject.SetActive(false);

        // The selection voice plays again only when a popup closes over the role select screen.
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf && isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
        }
        if (isPopOther)
        {
            UiMgr.Self.ShowGift(false);
        }

	}

	public void OpenPanel()
	{
		OpenPanel (true);
	}

	/// <summary>
	/// isPopOther is stored before SetActive(true) so OnEnable and a later Back see it.
	/// </summary>
	public void OpenPanel(bool isPopOther){

		this.isPopOther = isPopOther;
		PageLog pageLog = new PageLog ();
		pageLog.type = 2;
		pageLog.OriPage = UiMgr.Self.GetCurPage();
		pageLog.GoalPage = "人物大礼包";
		pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);
        gameObject.SetActive(true);
	}
}
