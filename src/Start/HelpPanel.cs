/*
 * A help panel that only closes. While enabled it registers a close callback on PanelAction, and
 * on disable it removes the last entry from that list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Start{
	public class HelpPanel : MonoBehaviour {

		public Text helpText;
		public GameObject close;

		private void Awake()
		{
			EventTriggerListener.Get (close).SetEventHandle(EnumTouchEventType.OnClick, closePanel);
		}

		void Start () {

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
