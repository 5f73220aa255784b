/*
 * Sells a gift bag through Payment.self and applies its rewards. OpenPanel records whether another
 * screen popped it, logs the page visit and activates the object. OnEnable then pauses gameplay
 * when the game panel is up and pushes a Back callback onto UiMgr.Self.PanelAction, which
 * OnDisable pops. The buy button logs the tap and starts the purchase; only the success callback
 * runs DataProcess, logs the charge and closes the panel. Back closes it and, when another screen
 * popped it, restores the role shown and hands control back through ShowGift(false).
 */
using UnityEngine;
using UnityEngine.UI;

public class XCPanel : MonoBehaviour
{
    [SerializeField] private int SdkId;
    public GameObject close;
    public GameObject buy;
    /// <summary>
    /// Set by OpenPanel before activation; decides the voice clip in OnEnable and the extra steps
    /// in Back.
    /// </summary>
    private bool isPopOther;

    private void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
    }

    private void OnEnable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf) TimeScale.SetPause(true);

        UiMgr.Self.PanelAction.Add(() => { Back(this.gameObject, null); });

        if (!isPopOther) Data.self.SetPlaySpeakAC(UiMgr.Self.BagAudioClip);
    }

    private void OnDisable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf) TimeScale.SetPause(false);

        // Removes the last entry, which is the one OnEnable added as long as nothing was pushed
        // after it.
        if(UiMgr.Self.PanelAction.Count >= 1)
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
    }

    private void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        var pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "香橙王者礼包界面";
        pageLog.GoalPage = "购买按钮";
        pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);

        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }

    private void Buy()
    {
        Payment.self.SetBuy(SdkId, () =>
        {
            DataProcess();

            var chargeLog = new ChargeLog(SdkId, 0);
            Logment.self.setCharge(chargeLog);

            this.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Static so the rewards can be applied without an instance; grants player 1, its wing and
    /// weapon 1, 10000 coins and pet 1, then saves.
    /// </summary>
    public static void DataProcess()
    {
        // Raises the level only when player 1 is still locked, so an owned player keeps its level.
        if (Data.self._savePlayers[1].level <= 0) Data.self._savePlayers[1].level = 1;

        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf && !UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            UiMgr.Self.PlayBuyAudio(1);
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(1, false);
        }

        Data.self._savePlayers[1].isHaveWing = true;
        Data.self._savePlayers[1].saveWeapons[1].isHave = true;
        Data.self.saveCoin += 10000;
        if (Data.self.savePetLevels[1] < 1) Data.self.savePetLevels[1] = 1;
        // Read before savePetI changes so the check below knows whether a pet was active before
        // the grant.
        var lastPetI = Data.self.curPetI;
        Data.self.savePetI = 1;
        Data.self.saveXiangchengBag = true;
        Data.self.addSP(Data.Temp_SP.XC);
        Data.self.addSP(Data.Temp_SP.CM);
        Data.self.SetSaveData();

        // Spawns the new pet only mid-game and only if none was out.
        if (UiMgr.Self.gamePanel.gameObject.activeSelf && lastPetI < 0)
        {
            Data.self.curPetI = Data.self.savePetI;
            (Instantiate(Data.self.pets[Data.self.curPetI].gameObject) as GameObject).GetComponent<Pet>().SetShowBody(true);
        }

        // Refreshes whichever selection screen is showing; the role screen wins if both are
        // active.
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
            UiMgr.Self.roleSelectPanel.bagsCtl.SetBagShow();
        else if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf) UiMgr.Self.weaponSelectPanel.bagsCtl.SetBagShow();
    }

    private void Back(GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);

        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf && isPopOther)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(GetBestPlayer());
        }

        if (isPopOther) UiMgr.Self.ShowGift(false);
    }

    private int GetBestPlayer()
    {
        // Searches from index 2 down, returning the highest player with level at least 1, or 0
        // when none qualifies.
        for (var i = 2; i >= 0; i--)
        {
            if (Data.self._savePlayers[i].level < 1) continue;

            return i;
        }

        return 0;
    }

    public void OpenPanel()
    {
        OpenPanel(true);
    }

    /// <summary>
    /// isPopOther must be set before SetActive(true) because OnEnable reads it.
    /// </summary>
    public void OpenPanel(bool isPopOther)
    {
        this.isPopOther = isPopOther;

        var pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = UiMgr.Self.GetCurPage();
        pageLog.GoalPage = "香橙王者礼包";
        pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);

        this.gameObject.SetActive(true);
    }
}
