/*
 * A closable about panel. On Android it fills its text from Payment when it wakes. While enabled
 * it pushes a close callback onto the shared PanelAction list, and on disable it removes the
 * list's last entry, treating the list as a stack of open panels.
 */
using UnityEngine;

namespace Start{
	public class AboutPanel : MonoBehaviour {

		public GameObject close;
		public UnityEngine.UI.Text aboutText;
		private void Awake()
		{
			EventTriggerListener.Get (close).SetEventHandle(EnumTouchEventType.OnClick, closePanel);
			if(Application.platform == RuntimePlatform.Android)
			{
				aboutText.text = Payment.self.GetAbout();
			}


		}
		private void OnEnable()
		{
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

		private void closePanel( GameObject _listener, object _args, params object [] _params )
		{
			gameObject.SetActive(false);
		}
	}

}
