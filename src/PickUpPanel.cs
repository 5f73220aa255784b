/*
 * Offers a weapon that the player picked up mid-fight, either as a free trial or as a purchase.
 * The panel pauses game time while it is active, and its pop-in tween runs on unscaled time so it
 * still animates. OpenPickUp stores the player and weapon index and chooses between the get button
 * and the buy button. SetTemUse equips a weapon for free and remembers the previous one, which
 * Close restores in buy mode. Weapons 1 and 2 are bought with diamonds, falling back to a
 * real-money diamond pack when short, and weapon 3 is bought directly with money. Every successful
 * purchase ends in ShowSuccess.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
public class PickUpPanel : MonoBehaviour
{
    public Text Name;
    public Transform WeaponPos;
    private Transform WeaponClone;
    public Transform GetBtn;
    public Transform BuyBtn;
    private int playerI;
    private int weaponI;
    /// <summary>
    /// Weapon that was equipped before a trial. It is set in OpenPickUp only when not buying, and
    /// in SetTemUse, so buy mode relies on a value stored by an earlier call.
    /// </summary>
    private int OldWeaponI;
    private bool isBuy;
    /// <summary>
    /// Trial limits are stored by setFreeUseWeaponLimit and only passed on to the game panel in
    /// SetTemUse, so they must be set before that call.
    /// </summary>
    private WeaponTrg.limitType limitType;
    private int limitNum;
    private int limit_bossIndex;
    public GameObject close;
    public GameObject buy;
    public Text priceText;

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Close);
        EventTriggerListener.Get(buy).SetEventHandle(EnumTouchEventType.OnClick, BuyWeapon);
    }

    void OnEnable()
    {
        // Pausing on enable and resuming on disable ties the game pause to the panel's visibility;
        // every path that hides the panel also resumes play.
        TimeScale.SetPause(true);
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
    }

    public void SetTemUse(int PlayerId, int WeaponI)
    {
        OldWeaponI = Data.self._savePlayers[PlayerId].weaponI;
        playerI = PlayerId;
        weaponI = WeaponI;
        // The trial weapon is written into the save data before the in-game player is re-equipped,
        // so the swap is kept; Close can later restore OldWeaponI.
        Data.self._savePlayers[playerI].weaponI = weaponI;
        Data.self.SetSaveData();
        Player.self.SetWeapon(weaponI, 3, 1);
        Player.self.SetShowRobot();
        UiMgr.Self.gamePanel.setFreeUseWeaponLimit(limitType, limitNum, limit_bossIndex);
        UiMgr.Self.gamePanel.ChangeWeapon(true);
    }

    void BuyWeapon(GameObject _listener, object _args, params object[] _params)
    {
        // Index 1 reads Price[0] and index 2 reads Price[1]; index 3 goes to a direct money
        // purchase, and any other index does nothing.
        if (weaponI < 3)
        {
            int Diamond = UiMgr.Self.weaponSelectPanel.weaponPrices[playerI].Price[weaponI - 1];
            DiamondBuiedWeapon(Diamond);
        }
        else if (weaponI == 3)
        {
            int sdkId = UiMgr.Self.weaponSelectPanel.WeaponSdkId[playerI];
            RMBBuiedWeapon(sdkId);
        }
    }

    public void setFreeUseWeaponLimit(WeaponTrg.limitType LimitType, int limitNum, int bossindex)
    {
        limitType = LimitType;
        this.limitNum = limitNum;
        limit_bossIndex = bossindex;
    }

    public void OpenPickUp(int PlayerId, int WeaponI, bool IsBuy)
    {
        UiMgr.Self.gamePanel.SetJoySticMove();
        UiMgr.Self.gamePanel.SetAttackMove();
        UiMgr.Self.gamePanel.SetRunAttackMove();
        isBuy = IsBuy;
        if (!isBuy)
        {
            // In buy mode the previous weapon is not recorded, so the one stored by an earlier
            // trial is kept for Close to restore.
            OldWeaponI = Data.self._savePlayers[PlayerId].weaponI;
        }
        this.gameObject.SetActive(true);
        playerI = PlayerId;
        weaponI = WeaponI;
        GetBtn.gameObject.SetActive(!isBuy);
        BuyBtn.gameObject.SetActive(isBuy);
        CloneWeaponAndShowName();
        Transform bg = this.gameObject.transform.FindChild("bg1");
        bg.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        // The background starts at 0.2 scale and grows to full size in 0.2 seconds.
        // SetUpdate(true) makes the tween ignore the time scale, which OnEnable has just paused.
        bg.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetUpdate(true);
    }

    private void CloneWeaponAndShowName()
    {
        string price = string.Empty;
        if (WeaponClone)
        {
            // Any earlier preview model is destroyed, so only one clone sits under WeaponPos.
            Destroy(WeaponClone.gameObject);
        }
        WeaponClone = Instantiate(UiMgr.Self.weaponSelectPanel.weaponPrefab[playerI].WeaponPrefabs[weaponI]) as Transform;
        WeaponClone.SetParent(WeaponPos, false);

        UiDepth.self.SetChangeRendersDepth(GetComponent<RectTransform>(), WeaponClone.GetComponentsInChildren<Renderer>(true));
        UiMgr.Self.SetParticleUnscaleTime(WeaponClone.gameObject);

        if (!isBuy)
        {
            Name.text = "专属" + UiMgr.Self.weaponSelectPanel.weaponInfo.Names[playerI].nameStr[weaponI].ToString() + "，免费体验。";
        }
        else
        {
            // The price label is fixed text for indices 1 and 2, and comes from the product table
            // for index 3; any other index leaves the price empty.
            switch (weaponI)
            {
                case 1:
                    price = "<size=33>180</size>钻石";
                    break;
                case 2:
                    price = "<size=33>360</size>钻石";
                    break;
                case 3:
                    price = "<size=33>" + ReadData.self.DicData[UiMgr.Self.weaponSelectPanel.WeaponSdkId[playerI]].Price + "</size>元";
                    break;
            }

            Name.text = price + "购买" + UiMgr.Self.weaponSelectPanel.weaponInfo.Names[playerI].nameStr[weaponI].ToString() + "，是否购买";
            priceText.text = price + "购买";
        }
    }

    //钻石购买武器
    private void DiamondBuiedWeapon(int WeaponPrice)
    {
        if (!ConsumeDiamond(WeaponPrice))
        {
            UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
            // The confirm dialog shows the price of the diamond pack that covers the shortfall;
            // for example, a price of 360 with 100 held looks up a pack for 260. Accepting it
            // calls DiamonBuy.
            UiMgr.Self.secondSurePanel.setProperty(secondSureType.Diamond,
                UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(WeaponPrice - (int)Data.self.saveDiamond)), () => { DiamonBuy(WeaponPrice); });
        }
    }

    //消耗钻石
    private bool ConsumeDiamond(int DiamondNum)
    {
        if (Data.self.SetUseDiamond(DiamondNum))
        {
            // The bought weapon is equipped, marked as owned and cleared of its trial flag, and
            // all of this is saved before the spend is logged.
            Data.self._savePlayers[playerI].weaponI = weaponI;
            Data.self._savePlayers[playerI].saveWeapons[weaponI].isHave = true;
            if (Data.self._savePlayers[playerI].saveWeapons[weaponI].isTempUse)
            {
                Data.self._savePlayers[playerI].saveWeapons[weaponI].isTempUse = false;
            }
            Data.self.SetSaveData();


            var GoodsId = UiMgr.Self.weaponSelectPanel.weaponItemIds[playerI].ItemId[weaponI];
            var num = 1;
            var payCoun = DiamondNum;
            var consumeType = 1;//1武器 2 皮肤 3宝箱 4宠物 5活力道具 6vip
            var NameId = UiMgr.Self.weaponSelectPanel.weaponItemIds[playerI].ItemId[weaponI];
            var levelOrStage = 1;

            ConsumeLog cl = new ConsumeLog(GoodsId, num, payCoun, consumeType, NameId, levelOrStage);
            Logment.self.setConsumeLog(cl);

            ShowSuccess();
            return true;
        }

        return false;
    }

    //钻石不足，直接切入rmb购买
    void DiamonBuy(int DiamondNum)
    {
        // The shortfall is worked out again when the player confirms, so the pack matches the
        // balance at that moment.
        int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(DiamondNum - (int)Data.self.saveDiamond);

        Payment.self.SetBuy(sdkId, () =>
        {
            UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);

            var ch = new ChargeLog(sdkId);
            Logment.self.setCharge(ch);
            // The bought pack is credited first, then the original price is spent again through
            // ConsumeDiamond.
            ConsumeDiamond(DiamondNum);
        });
    }

    //人民币购买武器
    private void RMBBuiedWeapon(int sdkId)
    {
        Payment.self.SetBuy(sdkId, () =>
        {
            // A money purchase marks the weapon as owned but does not equip it here; ShowSuccess
            // equips it only when the weapon button is active.
            Data.self._savePlayers[playerI].saveWeapons[weaponI].isHave = true;
            if (Data.self._savePlayers[playerI].saveWeapons[weaponI].isTempUse)
            {
                Data.self._savePlayers[playerI].saveWeapons[weaponI].isTempUse = false;
            }
            Data.self.SetSaveData();

            //charge logment
            var ch = new ChargeLog(sdkId, 1);
            Logment.self.setCharge(ch);

            ShowSuccess();
        });
    }

    private void Close(GameObject _listener, object _args, params object[] _params)
    {
        if (!isBuy)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            if (Player.self != null)
            {
                // Cancelling a purchase puts back the weapon stored in OldWeaponI, with its own
                // saved level and stage, and returns the player to the move state.
                Data.self._savePlayers[playerI].weaponI = OldWeaponI;
                Data.self.SetSaveData();
                Player.self.SetWeapon(OldWeaponI, Data.self._savePlayers[playerI].saveWeapons[OldWeaponI].weaponLevel, Data.self._savePlayers[playerI].saveWeapons[OldWeaponI].weaponStageI);
                Player.self.SetState(Player.StateEnum.Move);
                UiMgr.Self.gamePanel.ChangeWeapon(false);
            }
            this.gameObject.SetActive(false);
            // If the weapon button is hidden, it is given this player and weapon so the offer can
            // be reached again.
            if (!UiMgr.Self.gamePanel.WeaponBtn.gameObject.activeSelf)
            {
                UiMgr.Self.gamePanel.WeaponBtn.SetPlayerIandWeaponI(playerI, weaponI);
            }
        }
    }

    void ShowSuccess()
    {
        Data.self.SetPlaySpeakAC(UiMgr.Self.weaponSelectPanel.btnCtl.BuyAudioClip);
        // The bought weapon is recorded as the game panel's previous weapon.
        UiMgr.Self.gamePanel.OldWeaponI = weaponI;
        this.gameObject.SetActive(false);
        // The bought weapon is equipped right away only when the weapon button is showing; the
        // button is then hidden either way.
        if (UiMgr.Self.gamePanel.WeaponBtn.gameObject.activeSelf)
        {
            Data.self._savePlayers[playerI].weaponI = weaponI;
            Data.self.SetSaveData();
            Player.self.SetWeapon(weaponI, Data.self._savePlayers[playerI].saveWeapons[weaponI].weaponLevel, Data.self._savePlayers[playerI].saveWeapons[weaponI].weaponStageI);
            UiMgr.Self.gamePanel.ChangeWeapon(false);
        }
        UiMgr.Self.gamePanel.WeaponBtn.gameObject.SetActive(false);
    }
}
