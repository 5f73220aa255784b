/*
 * Sells the weapon bundle that WGBtn checks. OpenPanel logs the visit and shows the panel. The buy
 * button logs the click and asks Payment for the SdkId product, and the success callback grants
 * the weapons, saves, logs the charge and closes. While active, the panel pauses play if the game
 * panel is showing and pushes a close action onto UiMgr.PanelAction, which OnDisable pops, so
 * enable and disable must stay paired.
 */
using UnityEngine;

public class WGPanel : MonoBehaviour
{
    /// <summary>
    /// Product id passed to Payment.SetBuy and to the charge log. It is set in the inspector.
    /// </summary>
    [SerializeField]
    private int SdkId;

    public GameObject close;//关闭按钮
    public GameObject buy;// 购买

    /// <summary>
    /// Every OpenPanel call overwrites this, and Back reads it when closing.
    /// </summary>
    private bool isPopOther = true;

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }

    private void OnEnable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf) TimeScale.SetPause(true);
        // Other code can close this panel by running the most recently pushed action, which goes
        // through Back like the close button.
        UiMgr.Self.PanelAction.Add(() => { Back(this.gameObject, null); });
    }

    private void OnDisable()
    {
        // Removes the last entry as this panel's own. The count check avoids an exception when the
        // list is empty.
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
        // Resumes under the same condition as the pause in OnEnable.
        if (UiMgr.Self.gamePanel.gameObject.activeSelf) TimeScale.SetPause(false);
    }

    void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "神器套装礼包界面";
        log.GoalPage = "购买按钮";
        log.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(log);
        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }
    void Buy()
    {
        // Only the success callback is given. It grants the items first, then logs, then
        // deactivates, and deactivating triggers OnDisable.
        Payment.self.SetBuy(SdkId,()=>
        {
            DataProcess();
            ChargeLog log = new ChargeLog(SdkId, 0);
            Logment.self.setCharge(log);
            gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Static, so the bundle can be granted without a panel instance. For each of the five slots it
    /// marks the weapon owned, clears temporary use and raises the level to at least 3. For
    /// example, a level 1 weapon becomes level 3 with weaponStageI 1, while a level 4 weapon keeps
    /// its level and stage.
    /// </summary>
    public static void DataProcess()
    {
        Data.self._savePlayers[0].saveWeapons[2].isHave = true;
        if (Data.self._savePlayers[0].saveWeapons[2].isTempUse)
            Data.self._savePlayers[0].saveWeapons[2].isTempUse = false;
        if (Data.self._savePlayers[0].saveWeapons[2].weaponLevel < 3)
        {
            Data.self._savePlayers[0].saveWeapons[2].weaponLevel = 3;
            Data.self._savePlayers[0].saveWeapons[2].weaponStageI = 1;
        }

        Data.self._savePlayers[1].saveWeapons[1].isHave = true;
        if (Data.self._savePlayers[1].saveWeapons[1].isTempUse)
            Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
        if (Data.self._savePlayers[1].saveWeapons[1].weaponLevel < 3)
        {
            Data.self._savePlayers[1].saveWeapons[1].weaponLevel = 3;
            Data.self._savePlayers[1].saveWeapons[1].weaponStageI = 1;
        }
        Data.self._savePlayers[1].saveWeapons[2].isHave = true;
        if (Data.self._savePlayers[1].saveWeapons[2].isTempUse)
            Data.self._savePlayers[1].saveWeapons[2].isTempUse = false;
        if (Data.self._savePlayers[1].saveWeapons[2].weaponLevel < 3)
        {
            Data.self._savePlayers[1].saveWeapons[2].weaponLevel = 3;
            Data.self._savePlayers[1].saveWeapons[2].weaponStageI = 1;
        }




        Data.self._savePlayers[2].saveWeapons[1].isHave = true;
        if (Data.self._savePlayers[2].saveWeapons[1].isTempUse)
            Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
        if (Data.self._savePlayers[2].saveWeapons[1].weaponLevel < 3)
        {
            Data.self._savePlayers[2].saveWeapons[1].weaponLevel = 3;
            Data.self._savePlayers[2].saveWeapons[1].weaponStageI = 1;
        }
        Data.self._savePlayers[2].saveWeapons[2].isHave = true;
        if (Data.self._savePlayers[2].saveWeapons[2].isTempUse)
            Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
        if (Data.self._savePlayers[2].saveWeapons[2].weaponLevel < 3)
        {
            Data.self._savePlayers[2].saveWeapons[2].weaponLevel = 3;
            Data.self._savePlayers[2].saveWeapons[2].weaponStageI = 1;
        }
        

        // The flag is set before the single SetSaveData call, so the weapons and the flag are
        // saved together.
        Data.self.saveWeaponBag = true;
        Data.self.SetSaveData();         
        // When TopComponent.self is null, the strength total is not refreshed.
        if (TopComponent.self != null) {
            TopComponent.self.updateStrengthTotal();
        }        
        // Only one bag view is refreshed, and role select wins if both panels are active.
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
        // Deactivating runs OnDisable at once, which pops the PanelAction entry and resumes play
        // before the rest of Back runs.
        gameObject.SetActive(false);
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf&&isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
        }
        if (isPopOther)
            UiMgr.Self.ShowGift(false);
    }

    /// <summary>
    /// The no-argument form sets isPopOther to true, so closing plays speech on role select and
    /// shows the gift. The mall buttons pass false instead.
    /// </summary>
    public void OpenPanel()
    {
        OpenPanel(true);
    }
    public void OpenPanel(bool isPopOther)
    {
        this.isPopOther = isPopOther;
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = UiMgr.Self.GetCurPage();
        log.GoalPage = "神器套装";
        log.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(log);
        gameObject.SetActive(true);
    }
}
