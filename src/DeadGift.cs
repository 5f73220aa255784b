/*
 * Runs a ten-second click challenge on the death screen. Update advances a 0.1 s tick on unscaled
 * time, and ShowTime counts the seconds down, drains maskImage and returns to the death panel at
 * zero. Each PointerDown press counts a click: every four clicks light the next of the seven level
 * objects, and the seventh triggers Relive. When the click count equals
 * AldeniaManager.self.deadGift[0].two, a purchase with sdkId 17 starts instead, and the countdown
 * halts until that purchase fails or grants its rewards.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeadGift : MonoBehaviour
{
    public Text Minute;
    public Text Second;
    public Image maskImage;
    public GameObject normal;
    public GameObject down;
    public GameObject finger;
    /// <summary>
    /// Sized for seven entries because SetLevel calls Relive once curActiveLevel reaches 7.
    /// </summary>
    public GameObject[] levels = new GameObject[7];

    private int FixedTime;
    private float LastTime;
    private int Msecond;
    private int clickNum;
    private int curActiveLevel;
    /// <summary>
    /// Set while a purchase is pending; Update skips ticking so the timer cannot close the panel
    /// mid-payment.
    /// </summary>
    private bool isPaying = false;

    public GameObject close;

    private int sdkId = 17;

    private void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Close);
    }

    private void OnEnable()
    {
        // Every value is reset here so reopening the panel restarts the challenge from zero clicks
        // and a full timer.
        isPaying = false;
        FixedTime = 10;
        Msecond = 10;
        clickNum = 0;
        curActiveLevel = 0;
        maskImage.fillAmount = 1;
        LastTime = Tool.unscaledTime;
        HideAllLevel();
        // Msecond is 10 here, so ShowTime at once drops FixedTime to 9, showing "09" and a 0.9
        // fill.
        ShowTime();
        SetBtnShow(true);
        finger.SetActive(true);
    }

    private void Update()
    {
        if (Tool.unscaledTime - LastTime >= 0.1f && !isPaying)
        {
            // Cycles 10,9..1 then back to 10, so FixedTime drops every 10 ticks (1 s).
            Msecond = Msecond > 1 ? Msecond -= 1 : 10;
            LastTime = Tool.unscaledTime;
            ShowTime();
        }
    }

    void HideAllLevel()
    {
        for (var i = 0; i < levels.Length; i++) levels[i].gameObject.SetActive(false);
    }

    private void Close(GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);
        UiMgr.Self.deadTop.deadPanel.gameObject.SetActive(true);
    }

    public void PointerDown()
    {
        clickNum++;

        finger.SetActive(false);
        // A value of zero or below disables the purchase path, so every press only counts toward
        // the levels.
        if (AldeniaManager.self.deadGift[0].two <= 0)
        {
            SetLevel();
        } else if (AldeniaManager.self.deadGift[0].two == clickNum)
        {
            isPaying = true;
            Payment.self.SetBuy(sdkId, () =>
            {
                Data.self._savePlayers[0].saveWeapons[1].isHave = true;
                Data.self.saveCoin += 1000;
                Data.self.saveDiamond += 20;
                Data.self.saveYiMao = true;
                Data.self.SetSaveData();
                this.gameObject.SetActive(false);
                UiMgr.Self.deadTop.deadPanel.gameObject.SetActive(true);

                var chargeLog = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(chargeLog);
            }, () => { isPaying = false; });
        } else
        {
            SetLevel();
        }

        // Shows the pressed sprite until PointerUp restores the normal one.
        SetBtnShow(false);
    }

    public void PointerUp()
    {
        SetBtnShow(true);
    }

    private void SetBtnShow(bool isShowNormal)
    {
        normal.SetActive(isShowNormal);
        down.SetActive(!isShowNormal);
    }

    private void SetLevel()
    {
        // Needs four clicks per level already lit: with curActiveLevel 2, the third level lights
        // at clickNum 12. One call lights at most one level.
        if (clickNum - curActiveLevel * 4 >= 4)
        {
            levels[curActiveLevel].gameObject.SetActive(true);
            curActiveLevel++;

            if (curActiveLevel == 7) Relive();
        }
    }

    private void ShowTime()
    {
        // Msecond returns to 10 once per ten ticks, so FixedTime falls by one each second.
        if (Msecond == 10) FixedTime--;

        if (FixedTime <= 0)
        {
            this.gameObject.SetActive(false);
            UiMgr.Self.deadTop.deadPanel.gameObject.SetActive(true);
        }

        // Example: FixedTime 4 gives a fill of 0.4.
        maskImage.fillAmount = FixedTime / 10f;

        Minute.text = "00";
        // Pads to two digits, so 7 shows "07".
        if (FixedTime % 60 >= 10) Second.text = (FixedTime % 60).ToString();
        else Second.text = "0" + (FixedTime % 60);
    }

    private void Relive()
    {
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        Data.self.SetSaveData();

        Tool.SetCoroutine(UiMgr.Self, () => { Player.self.SetRevive(); }, 1f, false);
        Data.self.SetPlaySpeakAC(UiMgr.Self.deadTop.deadPanel.resurgenceClip);
        Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);

        // Hides the whole death overlay, not only this panel.
        UiMgr.Self.deadTop.gameObject.SetActive(false);
    }
}
