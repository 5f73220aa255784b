/*
 * Popup that sells one gift pack through Payment with the configured SdkId, grants its contents on
 * success and logs the charge. openPanel chooses between two sets of display objects, stringents
 * and looses. It also records whether the gift-offer flow opened the panel (isPopOther), which
 * changes the audio and what happens on close. While the panel is enabled, its close handler sits
 * on UiMgr.Self.PanelAction.
 */
using UnityEngine;

public class MaoPanel : MonoBehaviour
{
    [SerializeField]
    int SdkId;
    public AudioClip MaoAudioClip;
    public GameObject buy;
    public GameObject close;
    public GameObject[] stringents;
    public GameObject[] looses;
    bool isPopOther;
    bool isStringent;
    void Awake()
    {
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(() =>
        {
            Back(this.gameObject, null, null);
        });
        if (!isPopOther)
        {
            Data.self.SetPlaySpeakAC(MaoAudioClip);
        }
    }

    void OnDisable()
    {
        // Removes the last entry, which is the one OnEnable added only if no other panel pushed
        // after it.
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// 购买礼包
    /// </summary>
    /// <param name="_listener"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        // The rewards, the charge log and closing happen only in the success callback that Payment
        // runs.
        Payment.self.SetBuy(this.SdkId, () =>
        {
            DataProcess();
            ChargeLog c = new ChargeLog(SdkId, 0);
            Logment.self.setCharge(c);

            this.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Static so other code can grant the pack without this panel. It gives weapon 1 of player 0,
    /// 1000 coins, 20 diamonds and the bought flag, saves at once, then refreshes whichever
    /// selection screen is showing.
    /// </summary>
    public static void DataProcess()
    {
        //save data
        Data.self._savePlayers[0].saveWeapons[1].isHave = true;
        Data.self.saveCoin += 1000;
        Data.self.saveDiamond += 20;
        Data.self.saveYiMao = true;
        Data.self.SetSaveData();

        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
        }
        else if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf)
        {
            UiMgr.Self.weaponSelectPanel.bagsCtl.SetBagShow();
        }
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);
        // Only a panel opened by the offer flow restores the selection voice and hands control
        // back to UiMgr.Self.ShowGift(false) for a possible next offer.
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf && isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
        }
        if (isPopOther)
        {
            UiMgr.Self.ShowGift(false);
        }
    }

    public void openPanel()
    {
        openPanel(true);
    }
    public void openPanel(bool isPopOther)
    {
        this.isPopOther = isPopOther;
        // Panels opened by the offer flow always start from the looses set; direct opens follow
        // UiMgr.Self.isStringentPrice.
        if (isPopOther)
        {
            isStringent = false;
        }
        else
        {
            isStringent = UiMgr.Self.isStringentPrice;
        }
        PageLog p = new PageLog();
        p.type = 2; p.OriPage = UiMgr.Self.GetCurPage(); p.GoalPage = "0.1元礼包";
        p.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(p);

        Show(isStringent);
        this.gameObject.SetActive(true);
    }

    public void Show(bool isStringent)
    {
        // On Android, GetBwc returning true forces the stringents set regardless of the argument.
        if (Application.platform == RuntimePlatform.Android && PaymentSDK.getInstance.GetBwc())
        {
            isStringent = true;
        }

        for (int i = 0; i < stringents.Length; i++)
        {
            stringents[i].SetActive(isStringent);
        }
        for (int i = 0; i < looses.Length; i++)
        {
            looses[i].SetActive(!isStringent);
        }
    }
}
