/*
 * Button that opens MaoPanel directly, not as an offer, while the pack is unbought, and reflects
 * the purchase state every frame.
 */
using UnityEngine;

public class OneMaoBtn : MonoBehaviour
{
    public GameObject Buied;
    void Awake()
    {
        EventTriggerListener.Get(this.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenMaoPanel);
    }

    void Update()
    {
        // Once the pack is bought, the button shows the Buied mark inside the mall and hides
        // itself elsewhere. A hidden button stops updating, so it stays hidden until something
        // re-enables it.
        if (Data.self.saveYiMao)
        {
            if (UiMgr.Self.mallCenter.gameObject.activeSelf)
            {
                if (Buied != null && !Buied.activeSelf)
                {
                    Buied.SetActive(true);
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (Buied != null && Buied.activeSelf)
            {
                Buied.SetActive(false);
            }
        }
    }

    void OpenMaoPanel(GameObject _listener, object _args, params object[] _params)
    {
        if (!Data.self.saveYiMao)
        {
            UiMgr.Self.maoPanel.openPanel(false);
        }
    }
}
