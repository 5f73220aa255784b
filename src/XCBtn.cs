/*
 * Runs a mall button for the bundle tracked by saveXiangchengBag. A click opens xcPanel unless the
 * flag is set. Each frame it shows Buied in the mall once the flag is set and hides itself
 * elsewhere, using the saved flag alone.
 */
using UnityEngine;

public class XCBtn : MonoBehaviour
{
    public GameObject Buied;

    void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenXCPanel);
    }

    void Update()
    {
        if (Data.self.saveXiangchengBag)
        {
            if (UiMgr.Self.mallCenter.gameObject.activeSelf)
            {
                if (Buied && !Buied.activeSelf)
                    Buied.SetActive(true);
            }
            else
            {
                // Once the bundle is bought, the button turns itself off outside the mall.
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (Buied && Buied.activeSelf) Buied.SetActive(false);
        }
    }

    void OpenXCPanel(GameObject _listener, object _args, params object[] _params)
    {
        if (Data.self.saveXiangchengBag)
        {
            return;
        }
        // Passing false makes the panel skip its closing pop-ups.
        UiMgr.Self.xcPanel.OpenPanel(false);
    }
}
