/*
 * A notice panel that only closes. While enabled it pushes its close callback onto PanelAction,
 * and when disabled it removes the list's last entry.
 */
using UnityEngine;

namespace Start{
	public class GongGaoPanel : MonoBehaviour {

		public GameObject close;
		private void Awake()
		{
			EventTriggerListener.Get (close).SetEventHandle(EnumTouchEventType.OnClick, closePanel);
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
