/*
 * Unlocks the character in save slot 3. While open, it pauses the game if the game panel is
 * showing and pushes a back action onto PanelAction, which OnDisable pops. The character comes
 * either from paying for SdkId or from combining fragments, and both routes run DataProcess, which
 * grants the character and a weapon, saves, and plays a reward animation whose end closes the
 * panel. Closing without unlocking returns the role selector to the best owned character among
 * slots 0 to 2.
 */
using UnityEngine;
using System.Collections;
using System;

public class GBPanel : MonoBehaviour {

    [SerializeField] int SdkId;
    public Transform prompt_wordTF;
    public GameObject close, buy, combin;

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyBag);
        EventTriggerListener.Get(combin).SetEventHandle(EnumTouchEventType.OnClick, doCombin);
    }

    void OnEnable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            // Both the pause and its release in OnDisable depend on the game panel being active,
            // so they match only while that panel's state is unchanged.
            TimeScale.SetPause(true);
        }
        UiMgr.Self.PanelAction.Add(new Action(() =>
        {
            Back(gameObject, null, null);
        }));
        Data.self.saveShowNewSpTip = false;
        Data.self.SetSaveData();
        if (UiMgr.Self.CapterPanelTF.gameObject.activeSelf)
        {
            UiMgr.Self.CapterPanelTF.gbzsBtn.showGB();
        }
    }

    void OnDisable()
    {
        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            TimeScale.SetPause(false);
        }
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    void BuyBag(GameObject _listener, object _args, params object[] _params)
    {
        // A level above zero means the character is already unlocked, so the purchase is refused
        // before any logging or payment.
        if ((int)Data.self._savePlayers[3].level > 0)
        {
            return;
        }
        PageLog log = new PageLog();
        log.type = 2;
        log.OriPage = "果宝战神礼包界面";
        log.GoalPage = "购买按钮";
        log.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(log);
        Buy();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
    }

    void Buy()
    {
        // The success callback does not close the panel; that happens when the reward animation
        // started by DataProcess completes.
        Payment.self.SetBuy(SdkId,
        () =>
        {
            DataProcess();
            ChargeLog log = new ChargeLog(SdkId, 0);
            Logment.self.setCharge(log);
        }
        );
    }

    void DataProcess()
    {
        //角色开启
        if ((int)Data.self._savePlayers[3].level <= 0)
        {
            // The level is raised to 1 only when the character is locked, so a repeat run keeps
            // any existing progress.
            Data.self._savePlayers[3].level = 1;
        }
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf && !UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(3);
        }
        Data.self._savePlayers[3].saveWeapons[1].isHave = true;
        //数据处理
        Data.self.SetSaveData();
        if (UiMgr.Self.CapterPanelTF.gameObject.activeSelf)
        {
            UiMgr.Self.CapterPanelTF.gbzsBtn.showGB();
        }
        showAniHT();
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {        
        this.gameObject.SetActive(false);
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
        }
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(GetBestPlayer());
        }
    }

    /// <summary>
    /// Scans slots 2, 1 and 0 and returns the highest index with level at least 1, e.g. levels {1,
    /// 0, 3} give 2 and {1, 0, 0} give 0; if none qualifies, it falls back to slot 0.
    /// </summary>
    int GetBestPlayer()
    {
        for (int i = 2; i >= 0; i--)
        {
            if ((int)Data.self._savePlayers[i].level < 1) continue;
            else return i;
        }
        return 0;
    }

    void doCombin(GameObject _listener, object _args, params object[] _params) {
        // This counts fragment slots holding at least one piece, not total pieces, e.g. counts {2,
        // 0, 5, 1, 1, 1, 1} give 6 and are refused.
        if (GetSuiPianNum() < 7)
        {
            UiMgr.Self.tipPanel.SetTip("果宝碎片数不够,无法合体");
            return;
        }
        DataProcess();
    }

    int GetSuiPianNum() {
        int tnum = 0;
        for (int i = 0; i < Data.self.saveSuiPian.Length; i++) {
            if ((int)Data.self.saveSuiPian[i] > 0) {
                tnum++;
            }
        }
        return tnum;
    }

    IEnumerator showPrompt() {
        prompt_wordTF.gameObject.SetActive(true);
        prompt_wordTF.GetComponent<DoMoveRect>().enabled = true;
        yield return new WaitForSeconds(2);
        prompt_wordTF.gameObject.SetActive(false);
    }

    void showAniHT() {
        UiMgr.Self.gamerewardPanel.showGBHTAni(() =>
        {
            // Deactivating here runs OnDisable, which unpauses and pops the back action.
            gameObject.SetActive(false);
            if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
            {
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(3, false);
            }
        });
        UiMgr.Self.gamerewardPanel.gameObject.SetActive(true);
    }
}
