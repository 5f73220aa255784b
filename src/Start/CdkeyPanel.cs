/*
 * A redeem-code panel. Pressing the confirm button passes the typed text to
 * AldeniaManager.getCdKey, and the input is cleared each time the panel opens. It pushes a close
 * callback onto PanelAction while enabled and pops the last entry when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Start{
	public class CdkeyPanel : MonoBehaviour {

		public InputField cdkeyInput;
		public GameObject sure;
		public GameObject close;

		private void Awake()
		{
			EventTriggerListener.Get(sure).SetEventHandle(EnumTouchEventType.OnClick,getCdKeyBack);
			EventTriggerListener.Get (close).SetEventHandle(EnumTouchEventType.OnClick, closePanel);
		}

		private void OnEnable()
		{
			cdkeyInput.text = string.Empty;
            UiMgr.Self.PanelAction.Add(()=>{
                closePanel(gameObject,null,null);
            });
		}

		private void OnDisable()
		{
            if(UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
		}

		private void getCdKeyBack( GameObject _listener, object _args, params object [] _params )
		{
			// The text is sent as typed; an empty field is not checked here.
			string cdkey = cdkeyInput.text;

			AldeniaManager.self.getCdKey(cdkey);
		}

		private void closePanel( GameObject _listener, object _args, params object [] _params )
		{
			gameObject.SetActive(false);
		}
	}

}
