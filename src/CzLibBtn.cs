/*
 * Opens UiMgr's czPanel through openPanel(false) while saveBuyCzLib is unset, and deactivates
 * itself on the first frame after that flag turns true.
 */
using UnityEngine;

public class CzLibBtn : MonoBehaviour {
    void Awake() {
        EventTriggerListener.Get(this.gameObject).SetEventHandle(EnumTouchEventType.OnClick, showCzLibPanel);
    }

    void Update()
    {
        if ((bool)Data.self.saveBuyCzLib)
        {
            this.gameObject.SetActive(false);
        }
    }

    void showCzLibPanel(GameObject _listener, object _args, params object[] _params) {
        if (!(bool)Data.self.saveBuyCzLib)
        {
            UiMgr.Self.czPanel.openPanel(false);
        }
    }
}
