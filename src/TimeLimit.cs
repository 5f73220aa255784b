/*
 * Runs a limited-time weapon offer panel with a five-minute countdown, in a diamond mode
 * (ShowDiamond) or an RMB mode (ShowRMB). A Show method picks the player's weapon model and sets
 * showWeaponI, which the buy handlers later use to unlock that slot in Data.self, so a Show call
 * must come before any purchase. Diamond buying spends 288 diamonds and, when short, buys the
 * missing amount through Payment and retries. RMB buying pays by WeaponSdkId and also equips the
 * weapon. Enabling the panel restarts the countdown, and reaching zero or finishing a purchase
 * hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class TimeLimit : MonoBehaviour {
    const int WeaponPrice=288;
    public GameObject close;
    public GameObject diamond;
    public GameObject rmb;
    public Transform[]WeaponTF;
    public Transform DiscountTF;
    public Transform[]BtnTF;
    public int[] WeaponSdkId;
    public Text Minute;
    public Text Second;
    public Text MSecond;
    public Text Price;
    public Text RMBName;
    public Text DiamondName;
    public RectTransform AllRTF;
    private int FixedTime;
    /// <summary>
    /// Tenths counter cycling 10, 9, ..., 1 and back to 10; ShowTime takes a second off FixedTime
    /// whenever the counter is at 10.
    /// </summary>
    private int Msecond;
    private float LastTime;
    private int curPlayerI=-1;
    /// <summary>
    /// Weapon slot to unlock: 2 after ShowDiamondWeapon, 3 after ShowRMBWeapon, still -1 if neither
    /// has run.
    /// </summary>
    private int showWeaponI=-1;
    private Vector3 InitScale;
    public float IntervalTime;
    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Close);
        EventTriggerListener.Get(diamond).SetEventHandle(EnumTouchEventType.OnClick, BuyWeapon);
        EventTriggerListener.Get(rmb).SetEventHandle(EnumTouchEventType.OnClick, RMBBuiedWeapon);
        InitScale=AllRTF.localScale;
    }
    void Update()
    {
        // One tick per 0.1 s of Tool.unscaledTime; a frame longer than that still gives only one
        // tick, so the clock falls behind rather than skipping.
        if(Tool.unscaledTime-LastTime>=0.1f){
            // e.g. 2 becomes 1, then 1 wraps to 10, which makes ShowTime subtract a second.
            Msecond=Msecond>1 ? --Msecond : Msecond=10;
            LastTime=Tool.unscaledTime;
            ShowTime();
        }
    }
    void OnEnable()
    {
        // Pairs with the RemoveAt in OnDisable, which takes the last entry rather than searching
        // for this one.
        UiMgr.Self.PanelAction.Add(()=>{Close(gameObject,null);});
        // Starts at 301 because the ShowTime call below sees Msecond at 10 and takes one off at
        // once, so the first display is 05:00.
        FixedTime=301;
        Msecond=10;
        LastTime = Tool.unscaledTime;
        ShowTime();
    }
    void OnDisable()
    {
        if(UiMgr.Self.PanelAction.Count >= 1){
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count-1);
        }
        AllRTF.localScale=InitScale;
    }
    void HideAllWeapon()
    {
        for (int i = 0; i < WeaponTF.Length; i++) {
            WeaponTF[i].gameObject.SetActive(false);
        }
    }
    void ShowDiamondWeapon () {
        HideAllWeapon();
        GetValue();
        WeaponTF[curPlayerI].gameObject.SetActive(true);
        showWeaponI=2;
    }
    void ShowRMBWeapon () {
        HideAllWeapon();
        GetValue();
        WeaponTF[curPlayerI+2].gameObject.SetActive(true);
        showWeaponI=3;
    }
    void GetValue () {
        curPlayerI = Data.self.curPlayerI;
    }
    void BuyWeapon (GameObject _listener, object _args, params object[] _params) {
        GetValue();
        if(!ConsumeDiamond(WeaponPrice)){
            if(UiMgr.Self.IsSecondSure){
                UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                // The confirmation shows the price of a pack covering the shortfall and runs
                // DiamonBuy on confirm; e.g. 288 needed with 100 held prices a pack for 188.
                UiMgr.Self.secondSurePanel.setProperty(secondSureType.Diamond,UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(WeaponPrice-(int)Data.self.saveDiamond)),()=>{DiamonBuy(WeaponPrice);});
            }else{
                DiamonBuy(WeaponPrice);
            }
        }
    }
    bool ConsumeDiamond(int DiamondNum){
        if(Data.self.SetUseDiamond(DiamondNum)){
            // Unlocks slot showWeaponI for the current player and clears any temporary-use flag,
            // so the weapon counts as owned.
            Data.self._savePlayers[curPlayerI].saveWeapons[showWeaponI].isHave=true;
            if(Data.self._savePlayers[curPlayerI].saveWeapons[showWeaponI].isTempUse){
                Data.self._savePlayers[curPlayerI].saveWeapons[showWeaponI].isTempUse=false;
            }
            Data.self.SetSaveData();
            int itemId=UiMgr.Self.weaponSelectPanel.weaponItemIds[curPlayerI].ItemId[showWeaponI];
            int Itemnums=1;
            int ItemPrice=DiamondNum;
            int type=1;
            int BuyItemId = UiMgr.Self.weaponSelectPanel.weaponItemIds[curPlayerI].ItemId[showWeaponI];
            int BuyItemnums=1;
            ConsumeLog Cog = new ConsumeLog( itemId ,  Itemnums ,  ItemPrice ,  type ,  BuyItemId ,  BuyItemnums  );
            Logment.self.setConsumeLog(Cog);
            this.gameObject.SetActive(false);
            Data.self.SetPlaySpeakAC(UiMgr.Self.weaponSelectPanel.btnCtl.BuyAudioClip);
            return true;
        }
        return false;
        
    }
    void DiamonBuy (int DiamondNum) {
        // The pack is sized to the shortfall at call time, and the callback credits it and then
        // retries the full spend; e.g. 188 bought plus 100 held covers 288.
        int sdkId =  UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(DiamondNum-(int)Data.self.saveDiamond);
        Payment.self.SetBuy(sdkId,()=>{
            UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
            ChargeLog Cog = new ChargeLog(sdkId,0);
            Logment.self.setCharge(Cog);
            ConsumeDiamond(DiamondNum);
        });
    }
    void RMBBuiedWeapon (GameObject _listener, object _args, params object[] _params) {
        GetValue();
        int sdkId = WeaponSdkId[curPlayerI];
        Payment.self.SetBuy(sdkId,()=>{
            // Only the paid path equips the weapon by setting weaponI.
            Data.self._savePlayers[curPlayerI].weaponI=showWeaponI;
            Data.self._savePlayers[curPlayerI].saveWeapons[showWeaponI].isHave=true;
            Data.self.SetSaveData();
            ChargeLog Cog = new ChargeLog(sdkId,1);
            Logment.self.setCharge(Cog);
            this.gameObject.SetActive(false);
            Data.self.SetPlaySpeakAC(UiMgr.Self.weaponSelectPanel.btnCtl.BuyAudioClip);
        });
    }
    void ShowTime()
    {
        if(Msecond==10){
            FixedTime--;
        }
        if (FixedTime<=0)
        {
            this.gameObject.SetActive(false);
        }
        // Minutes always get a leading zero, and seconds below 10 are padded too; e.g. 65 s shows
        // 01 and 05.
        Minute.text="0"+(FixedTime/60)+"〞";
        if(FixedTime%60>=10){
            Second.text=(FixedTime%60) + "′";
        }else{
            Second.text="0"+(FixedTime%60)+"′";
        }
        MSecond.text=Msecond.ToString();
    }
    public void ShowDiamond()
    {
        AllRTF.localScale=Vector3.one;
        // If the panel was inactive, this runs OnEnable, which restarts the countdown.
        this.gameObject.SetActive(true);
        DiscountTF.gameObject.SetActive(true);
        BtnTF[0].gameObject.SetActive(true);
        BtnTF[1].gameObject.SetActive(false);
        RMBName.gameObject.SetActive(false);
        DiamondName.gameObject.SetActive(true);
        DiamondName.text=UiMgr.Self.weaponSelectPanel.weaponInfo.Names[Data.self.curPlayerI].nameStr[2].ToString();
        ShowDiamondWeapon();
    }
    public void ShowRMB()
    {
        this.gameObject.SetActive(true);
        DiscountTF.gameObject.SetActive(false);
        BtnTF[0].gameObject.SetActive(false);
        BtnTF[1].gameObject.SetActive(true);
        DiamondName.gameObject.SetActive(false);
        RMBName.gameObject.SetActive(true);
        Price.text = "<size=30>"+ReadData.self.DicData[WeaponSdkId[Data.self.curPlayerI]].Price+"</size>元购买";
        RMBName.text=ReadData.self.DicData[WeaponSdkId[Data.self.curPlayerI]].name.ToString();
        ShowRMBWeapon();
        // SetUpdate(true) makes the tween ignore Time.timeScale, and it grows from the scale that
        // OnDisable restored.
        AllRTF.DOScale(Vector3.one,IntervalTime).SetEase(Ease.Linear).SetUpdate(true);
    }
    void Close (GameObject _listener, object _args, params object[] _params)
    {
        this.gameObject.SetActive(false);
    }
}
