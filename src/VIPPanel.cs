/*
 * Runs the VIP purchase panel. openPanel logs the page jump and activates it. OnEnable pauses
 * gameplay, pushes a back callback onto UiMgr.PanelAction and picks the buy or owned view, and
 * OnDisable unpauses and pops that callback. A purchase goes through Payment, whose success
 * callback applies DataProcess, logs the charge, sets IsVIP and closes the panel, letting
 * OnDisable revive a player on the death screen or show the role panel's VIP award. isPopOther
 * records whether openPanel() or openPanel(false) opened it, which decides the voice line and what
 * Back shows afterwards.
 */
using System;
using UnityEngine;

public class VIPPanel : MonoBehaviour
{
	[SerializeField] private int SdkId;
	private bool IsVIP = false;

	public AudioClip VIPAudioClip;

	public Transform buyBtn;
	public Transform price;
	public Transform unVipTF;
	public Transform VipTF;
	public Transform vipword;
	public GameObject close;
	public GameObject buy;

	private bool isPopOther;

	void Awake()
	{
		EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
		EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
	}

	void OnEnable()
	{
		if (UiMgr.Self.gamePanel.gameObject.activeSelf)
		{
			TimeScale.SetPause(true);
		}

		if (!Data.self.saveIsVip3 && !isPopOther)
		{
			Data.self.SetPlaySpeakAC(VIPAudioClip);
		}
		// The callback calls Back, which hides the panel; OnDisable then removes the last
		// PanelAction entry, keeping the stack balanced.
		UiMgr.Self.PanelAction.Add(() => { Back(this.gameObject, null); });

		if (!Data.self.saveIsVip3)
		{
			unVipTF.gameObject.SetActive(true);
			VipTF.gameObject.SetActive(false);
			buyBtn.gameObject.SetActive(true);
			vipword.gameObject.SetActive(true);
		}
		else
		{
			unVipTF.gameObject.SetActive(false);
			VipTF.gameObject.SetActive(true);
			buyBtn.gameObject.SetActive(false);
			price.gameObject.SetActive(false);
			vipword.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		if (IsVIP)
		{
			if (UiMgr.Self.deadTop.gameObject.activeSelf)
			{
				
				if (Data.self.saveIsFirstDead)
				{
					IsVIP = false;

					UiMgr.Self.roleSelectPanel.gameObject.SetActive(false);
					UiMgr.Self.deadTop.gameObject.SetActive(false);
					Player.self.SetRevive();
				}
			}

			if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
			{
				UiMgr.Self.roleSelectPanel.ShowVipAward();
			}
		}

		if (UiMgr.Self.PanelAction.Count >= 1)
		{
			UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
		}

		if (UiMgr.Self.gamePanel.gameObject.activeSelf)
		{
			TimeScale.SetPause(false);
		}
	}


	void BuyBag(GameObject _listener, object _args, params object[] _params)
	{
		PageLog pg = new PageLog();
		pg.type = 2;
		pg.OriPage = "至尊VIP特权礼包界面";
		pg.GoalPage = "购买按钮";
		pg.remark = UiMgr.Self.uId;
		Logment.self.setPageGoto(pg);
		Buy();
		Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
	}

	#region 购买

	void Buy()
	{
		Payment.self.SetBuy(SdkId, () =>
		{
			DataProcess();

			ChargeLog cl = new ChargeLog(SdkId, 0);
			Logment.self.setCharge(cl);

			IsVIP = true;
			gameObject.SetActive(false);
		});
	}

	#endregion

	/// <summary>
	/// Being static, it needs no panel instance. saveGotVipAwardDay is set to one day before
	/// today's day of year, which is 0 on 1 January. A purchase made during play adds one VIP
	/// revive.
	/// </summary>
	public static void DataProcess()
	{
		Data.self.saveIsVip3 = true;
		Data.self.saveGotVipAwardDay = DateTime.Now.DayOfYear - 1;
		Data.self.SetSaveData();

		if (TopComponent.self != null)
		{
			TopComponent.self.updateStrengthTotal();

		}

		if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
		{
			UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();

		}
		else if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf)
		{
			UiMgr.Self.weaponSelectPanel.bagsCtl.SetBagShow();
		}

		if (UiMgr.Self.gamePanel.gameObject.activeSelf)
		{
			Data.self.curVipReviveNum++;
		}
	}

	/// <summary>
	/// Hiding the panel runs OnDisable first, so the pause and the PanelAction entry are released
	/// before any follow-up shown for isPopOther.
	/// </summary>
	void Back(GameObject _listener, object _args, params object[] _params)
	{
		gameObject.SetActive(false);

		if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf && isPopOther)
		{
			Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
			UiMgr.Self.roleSelectPanel.showLoadReward();
		}

		if (isPopOther)
		{
			UiMgr.Self.ShowGift(false);
		}
	}

	/// <summary>
	/// Parameterless overload that marks the opening as a popup, setting isPopOther to true.
	/// </summary>
	public void openPanel()
	{
		openPanel(true);
	}
	public void openPanel(bool isPopOther)
	{
		this.isPopOther = isPopOther;
		PageLog pg = new PageLog();
		pg.type = 2;
		pg.OriPage = UiMgr.Self.GetCurPage();
		pg.GoalPage = "至尊VIP";
		pg.remark = UiMgr.Self.uId;
		Logment.self.setPageGoto(pg);
		gameObject.SetActive(true);
	}
}
