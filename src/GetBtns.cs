/*
 * Drives a seven-day check-in panel. Each child of this object is one day's button, and that
 * button's first child is a marker shown once the day is claimed. The saved claim count and the
 * day-of-year of the last claim decide three things: which markers show, which button gets a
 * highlight clone, and whether a click pays out. A click on button n claims only when n equals the
 * claim count and either nothing has been claimed yet or the last claim was on another day of the
 * year. The reward is then saved, this panel is hidden and the reward panel opens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GetBtns : MonoBehaviour {

	/// <summary>
	/// btns and GotTF are parallel arrays indexed by day, from 0 to childCount - 1, filled once in
	/// Awake.
	/// </summary>
	private Button[] btns;
	private Transform[] GotTF;
	public Transform LightTF;
	[SerializeField]
	private Vector3[] OriPos;
	private Transform LightClone;

	private static Action hz;

	private void Awake()
	{
		int btnCount = this.transform.childCount;
		btns = new Button[btnCount];
		GotTF = new Transform[btnCount];
		for (int i = 0; i < btnCount; i++) {
			int index = i;
			btns [index] = this.transform.GetChild (index).GetComponent<Button> ();
			GotTF [index] = btns [index].transform.GetChild (0);
			// The day index rides along as the handler's extra parameter, and GetAward reads it
			// back as _params[0].
			EventTriggerListener.Get (btns [index].gameObject).SetEventHandle (EnumTouchEventType.OnClick, GetAward, index);
		}
	}

	private void OnEnable()
	{
		ShowGotTF ();
		ShowLight ();
	}

	private void OnDisable()
	{
		// A new highlight clone is made on each enable, so the old one is destroyed here rather
		// than left to pile up.
		if (LightClone) {
			Destroy(LightClone.gameObject);
		}
	}

	//显示高亮部分，create时执行
	private void ShowLight()
	{
		// GotDay is both the number of claimed days and the index of the next claimable button.
		// For example, 3 claimed days highlights button 3, the fourth day. Above 6, all seven are
		// claimed and nothing is highlighted.
		int GotDay = (int)Data.self.saveGotAwardNum;
		if (GotDay <= 6) 
		{
			// Uses the same claimability rule as GetAward, so the highlight appears only when a
			// click would actually pay out. A count of 0 ignores the stored day.
			if (DateTime.Now.DayOfYear != (int)Data.self.saveGotAwardDay || GotDay == 0)
			{
				LightClone = Instantiate (LightTF) as Transform;
				LightClone.SetParent (btns [GotDay].transform, false);
				UiDepth.self.SetChangeRendersDepth(UiMgr.Self.seven.GetComponent<RectTransform>(), LightClone.GetComponentsInChildren<Renderer>(true));
				// Days one to six use OriPos[0] for the highlight's start position, and the
				// seventh day uses OriPos[1].
				if (GotDay < 6)
				{
					LightClone.GetComponent<LightMove>().OriPos = OriPos[0];
				}
				else
				{
					LightClone.GetComponent<LightMove>().OriPos = OriPos[1];
				}
				LightClone.GetComponent<LightMove>().ShowLight();
			}
		}
	}

	private void ShowGotTF()
	{
		// Markers below the claim count are shown and the rest are hidden, so a count of 2 shows
		// the markers on buttons 0 and 1.
		for (int i = 0; i < (int)Data.self.saveGotAwardNum; i++) {
			GotTF [i].gameObject.SetActive (true);
		}
		for (int i = (int)Data.self.saveGotAwardNum; i < GotTF.Length; i++) {
			GotTF [i].gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// 领取7日签到奖励
	/// </summary>
	/// <param name="_listener">_listener.</param>
	/// <param name="_args">_args.</param>
	/// <param name="_params">_params.</param>
	private void GetAward(GameObject _listener, object _args, params object [] _params)
	{
		int getNum = (int)_params [0];
		// Lower indices are days already claimed, and higher indices are days not yet reached;
		// only the button equal to the count can pay out.
		if (getNum < (int)Data.self.saveGotAwardNum) {
            UiMgr.Self.tipPanel.SetTip("奖励已领取");
		}
		else if (getNum > (int)Data.self.saveGotAwardNum) {
            UiMgr.Self.tipPanel.SetTip("登录日期不足，无法领取");
		}
		else {
			DateTime dt = DateTime.Now;
			if (dt.DayOfYear != (int)Data.self.saveGotAwardDay || getNum == 0) 
			{
				// The count and day are stored before the reward is granted, and then saved
				// together by SetSaveData below.
				Data.self.saveGotAwardDay = DateTime.Now.DayOfYear;
				Data.self.saveGotAwardNum += 1;
				switch (getNum) 
				{
				case 0:
					//发放奖励
					Data.self.saveCoin += 1000;
					UiMgr.Self.gamerewardPanel.setRewardItem (GameRewardPanel.Temp_reward.JB);
					UiMgr.Self.gamerewardPanel.setText ("金币X1000");
					break;
				case 1:
					//发放奖励
					if ((int)Data.self.savePetLevels [0] < 1)
					{
						Data.self.savePetLevels [0]++;
					}
					UiMgr.Self.gamerewardPanel.setRewardItem (GameRewardPanel.Temp_reward.CWQQG);
					UiMgr.Self.gamerewardPanel.setText ("宠物气球狗");
					break;
				case 2:
					//发放奖励
					Data.self.saveDiamond += 80;
					UiMgr.Self.gamerewardPanel.setRewardItem (GameRewardPanel.Temp_reward.ZS);
					UiMgr.Self.gamerewardPanel.setText ("钻石X80");
					break;
				case 3:
					//发放奖励
					Data.self.savePetFood += 100;
					UiMgr.Self.gamerewardPanel.setRewardItem (GameRewardPanel.Temp_reward.PetFood);
					UiMgr.Self.gamerewardPanel.setText ("宠物口粮X100");
					break;
				case 4:
					//发放奖励
					Data.self.saveDiamond += 120;
					UiMgr.Self.gamerewardPanel.setRewardItem (GameRewardPanel.Temp_reward.ZS);
					UiMgr.Self.gamerewardPanel.setText ("钻石X120");
					break;
				case 5:
					//发放奖励
					Data.self.saveCoin += 5000;
					UiMgr.Self.gamerewardPanel.setRewardItem (GameRewardPanel.Temp_reward.JB);
					UiMgr.Self.gamerewardPanel.setText ("金币X5000");
					break;
				case 6:
					//发放奖励
					if ((int)Data.self._savePlayers [2].level <= 0) {
						Data.self._savePlayers [2].level = 1;
					}
					if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf) {
						UiMgr.Self.roleSelectPanel.movePlayer.ShowRole (2);
					}
					Data.self.addSP (Data.Temp_SP.XG);
					Data.self.addSP(Data.Temp_SP.PT);
					UiMgr.Self.gamerewardPanel.setRewardItem (GameRewardPanel.Temp_reward.XGZB);
					UiMgr.Self.gamerewardPanel.setText ("小果战宝");
					break;
				default:
					break;
				}
				Data.self.SetSaveData ();
				UiMgr.Self.seven.gameObject.SetActive (false);
				UiMgr.Self.gamerewardPanel.setPlayerOverAction(() => {
					UiMgr.Self.seven.gameObject.SetActive (false);
				});
				UiMgr.Self.gamerewardPanel.gameObject.SetActive(true);
				UiMgr.Self.gamerewardPanel.setPlayerOverAction(()=>{
					ShowBags();
				});
				// Refreshes the markers so the day just claimed shows as taken.
				ShowGotTF ();
			}
			else
			{
                UiMgr.Self.tipPanel.SetTip("登录日期不足，无法领取");
			}
		}
	}

	private void ShowBags()
	{
		// For VIP3 players, flags the VIP reward at most once per day-of-year and saves, then lets
		// an open role-select panel show it.
		if((bool)(Data.self.saveIsVip3))
		{
			if((int)Data.self.saveGotVipAwardDay != DateTime.Now.DayOfYear)
			{
				Data.self.isVipReward = true;
				Data.self.SetSaveData();
				if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf) {
					UiMgr.Self.roleSelectPanel.showLoadReward ();
				}
			}

		}
	}
}
