/*
 * Runs a mall button for the bundle tracked by saveXiaoguoBag. Clicks open xgPanel only while the
 * flag is false. Each frame it shows Buied in the mall once bought, or hides this button
 * elsewhere.
 */
using UnityEngine;

public class XGBtn : MonoBehaviour
{
    public GameObject Buied;

    void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenXGPanel);
    }

    void Update()
    {
        if (Data.self.saveXiaoguoBag)
        {
            if (UiMgr.Self.mallCenter.gameObject.activeSelf)
            {
                if (Buied && !Buied.activeSelf)
                    Buied.SetActive(true);
            }
            else
            {
                // This button stays off after leaving the mall, since Update stops running on an
                // inactive object.
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (Buied && Buied.activeSelf) Buied.SetActive(false);
        }
    }

    void OpenXGPanel(GameObject _listener, object _args, params object[] _params)
    {
        if(Data.self.saveXiaoguoBag)
        {
            return;
        }
        // False means closing skips the speech and gift pop-ups.
        UiMgr.Self.xgPanel.OpenPanel(false);

    }
}
