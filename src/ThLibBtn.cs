/*
 * Button for the special offer pack that opens its panel as a non-popup and hides itself once the
 * pack is bought.
 */
using UnityEngine;

public class ThLibBtn : MonoBehaviour {
	
	void Awake () {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, showThLibPanel);
	}

    void Update()
    {
        // Checked every frame, so the button disappears right after a purchase sets the flag.
        if (Data.self.saveBuyThLib)
        {
            gameObject.SetActive(false);
        }
    }

    private void showThLibPanel(GameObject _listener, object _args, params object[] _params)
    {
        if (!Data.self.saveBuyThLib)
        {
            UiMgr.Self.thPanel.openPanel(false);
        }
    }
}
