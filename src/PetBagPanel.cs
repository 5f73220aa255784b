/*
 * Shows the pet gift pack panel and grants its contents once a purchase completes. OpenPanel
 * records whether the panel was raised as a popup, logs the page change and activates the panel.
 * OnEnable and OnDisable then push and pop a close action on the shared UiMgr.Self.PanelAction
 * list. The buy button logs the click and calls Payment.self.SetBuy with this panel's SdkId. The
 * callback it passes runs DataProcess, logs the charge and hides the panel. DataProcess is static,
 * so it can apply the same grant without this panel instance.
 */
using UnityEngine;

public class PetBagPanel : MonoBehaviour 
{
	[SerializeField]
	private int SdkId;

	public GameObject close;
	public GameObject buy;
	/// <summary>
	/// Set by OpenPanel before activation, so OnEnable and Back read the value for the current
	/// opening.
	/// </summary>
	private bool isPopOther;//是否弹窗出的礼包

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }

    void OnEnable()
    {
        // Registers a close action for this opening; OnDisable removes the newest entry, so panels
        // must close in the reverse order they opened for each to remove its own.
        UiMgr.Self.PanelAction.Add(() => Back(gameObject));
        if (!isPopOther)
        {
            // The pack voice line plays only when the panel is opened directly, not as a popup.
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

    //购买宠物礼包
    private void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        PageLog pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "宠物礼包界面";
        pageLog.GoalPage = "购买按钮";
        pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);

        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }

    void Buy()
    {
        // The lambda holds the whole grant: DataProcess, the charge log and hiding the panel.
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
        // Only pets not yet owned (level 0 or below) are raised, each by one step: levels [0, 3,
        // 0] become [1, 3, 1]. Owned pets keep their level.
        for (int i = 0; i < Data.self.savePetLevels.Length; ++i)
        {
            if (Data.self.savePetLevels[i] <= 0)
            {
                ++Data.self.savePetLevels[i];
            }
        }

        // Recomputed after the level change so the shown power includes the new pets.
        UiMgr.Self.setFightingPower();

        Data.self.savePetBag = true;

        // The current pet index is read before the save so the code below can tell whether a pet
        // was already equipped.
        int curPetI = Data.self.curPetI;
        Data.self.savePetI = 4;
        Data.self.SetSaveData();

        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            // Only a game in progress with no pet equipped gets pet 4 equipped and spawned at
            // once; an existing choice is kept.
            if (curPetI < 0)
            {
                Data.self.curPetI = Data.self.savePetI;
                GameObject petGo = GameObject.Instantiate(Data.self.pets[Data.self.curPetI].gameObject) as GameObject;
                petGo.GetComponent<Pet>().SetShowBody(true);

                if (Data.self.curPetI >= 0 && Data.self.pets[Data.self.curPetI].passiveSkill.type == Pet.PassiveSkill.Type.Revive)
                {
                    // The bonus is baseNum plus addNumWithLevel times the pet's level, truncated
                    // by the int cast: base 1, step 0.5 and level 1 give 1.5, which becomes 1.
                    Data.self.curVipReviveNum += (int)(Data.self.pets[Data.self.curPetI].passiveSkill.baseNum + Data.self.pets[Data.self.curPetI].passiveSkill.addNumWithLevel * Data.self.savePetLevels[Data.self.curPetI]);
                }
            }
        }

        // Refreshes the pack buttons on the death and win screens so the pet pack button
        // disappears now that savePetBag is set.
        if (UiMgr.Self.deadTop.gameObject.activeSelf)
        {
            UiMgr.Self.deadTop.deadPanel.sg_petbagTF.showBtn();
        }
        if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
        {
            UiMgr.Self.GameWinPanelTF.sg_petbagsTF.showBtn();
        }

        Data.self.SetPlayEffectAC(UiMgr.Self.upGradeAudioClip);
    }

	//关闭面板
	void Back(GameObject _listener, object _args = null, params object[] _params)
	{
		gameObject.SetActive(false);
        // A popup opening hands control back to UiMgr's gift flow on close.
        if (isPopOther)
        {
            UiMgr.Self.ShowGift(false);
        }
	}

	public void OpenPanel()
	{
		// The parameterless overload treats the opening as a popup.
		OpenPanel (true);
	}

	public void OpenPanel(bool isPopOther){

		this.isPopOther = isPopOther;

		PageLog pageLog = new PageLog ();
		pageLog.type = 2;
		pageLog.OriPage = UiMgr.Self.GetCurPage();
		pageLog.GoalPage = "宠物礼包";
		pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);
        gameObject.SetActive(true);
	}
}
