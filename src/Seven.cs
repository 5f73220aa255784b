/*
 * Decides whether the seven-day panel appears, and closes it. JudegShowSeven hides the panel in
 * three cases: all seven days are claimed, a claim was already made today, or the chapter index is
 * 4 while player slot 3 is still at level 0 or below. Otherwise it shows the panel and clears
 * sgPanel.beShowSg. While enabled, the panel pushes a close callback onto UiMgr.Self.PanelAction
 * and pops the last entry on disable.
 */
using System;
using UnityEngine;

public class Seven : MonoBehaviour {

	public GameObject close;

	private void Awake()
	{
		EventTriggerListener.Get (close).SetEventHandle (EnumTouchEventType.OnClick, Close);
	}

	private void OnEnable()
	{
		UiMgr.Self.PanelAction.Add(()=>{
			Close(gameObject,null,null);
		});
	}

	private void OnDisable()
	{
		if(UiMgr.Self.PanelAction.Count >= 1)
		{
			UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
		}
	}

	public void JudegShowSeven()
	{
		if ((int)Data.self.saveGotAwardNum >= 7 || ((int)Data.self.saveGotAwardDay == DateTime.Now.DayOfYear && (int)Data.self.saveGotAwardNum != 0) || ((int)Data.self.savePassChapterI == 4 && (int)Data.self._savePlayers [3].level <= 0))
		{
			gameObject.SetActive (false);
		}
		else
		{
			gameObject.SetActive(true);
			UiMgr.Self.sgPanel.beShowSg=false;

		}
	}

	private void Close(GameObject _listener, object _args, params object [] _params)
	{
		// Closing also lets an open role-select panel show its load reward.
		gameObject.SetActive (false);
		if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
		{
			UiMgr.Self.roleSelectPanel.showLoadReward();
		}
	}
}
