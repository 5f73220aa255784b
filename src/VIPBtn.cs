/*
 * Opens the VIP panel when tapped, hides itself once VIP is owned unless the mall is open or
 * beShow is set, and shows buyTextTF only for VIP owners.
 */
using UnityEngine;
using UnityEngine.UI;

public class VIPBtn : MonoBehaviour {

	public Transform buyTextTF;

	public bool beShow;

	void Awake () {
		EventTriggerListener.Get(gameObject).SetEventHandle (EnumTouchEventType.OnClick, OpenVIPPanel);
	}

	void Update () {
		if (Data.self.saveIsVip3 && !UiMgr.Self.mallCenter.gameObject.activeSelf && !beShow) {
			gameObject.SetActive (false);
		}
		if (buyTextTF) {
			if (Data.self.saveIsVip3) {
				buyTextTF.gameObject.SetActive (true);
			} else {
				buyTextTF.gameObject.SetActive (false);
			}
		}
	}

	void OpenVIPPanel (GameObject _listener, object _args, params object[] _params) {
		UiMgr.Self.vipPanel.openPanel(false);
	}

}
