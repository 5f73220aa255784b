/*
 * Runs the death screen. On each enable it decides whether this revive is free, shows the free or
 * diamond marker to match, and, for paid revives only, may open a timed offer, the pet bag or a
 * purchase prompt. The three buttons are wired once in Awake. Revive either records the free use
 * in save data or spends diamonds, falling back to a payment flow, and then revives the player
 * after one second. Become-stronger opens role or weapon selection, and close ends the round by
 * loading the "Clear" scene. isFree is set in OnEnable and read by Relive, so a click uses the
 * value from the last time the panel was shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DeadPanel : MonoBehaviour 
{
    //免费红点
    public Transform freeTF;
	//钻石红点
	public Transform diamondTF;
    //复活花费钻石
    public int reLiveCostDiamond;
	//复活声音
	public AudioClip resurgenceClip;
	//宠物背包按钮
	public SG_PET_Bags sg_petbagTF;
	//关闭按钮
	public GameObject close;
	//变强按钮
	public GameObject strong;
	//复活按钮
	public GameObject fuhuo;

	/// <summary>
	/// Rewritten by GetIsShowFree on every enable and read by SetBtn and Relive.
	/// </summary>
	private bool isFree;

	void Awake()
	{
		// Registered in Awake so this runs once per object, while the state the handlers read is
		// refreshed in OnEnable.
		EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick,Close);
		EventTriggerListener.Get(strong).SetEventHandle(EnumTouchEventType.OnClick,BecomeStrong);
		EventTriggerListener.Get(fuhuo).SetEventHandle(EnumTouchEventType.OnClick,Relive);
	}

	/// <summary>
	/// GetIsShowFree must run before SetBtn, which reads isFree; a free revive returns early, so
	/// none of the offers below appear.
	/// </summary>
	void OnEnable()
	{
		//检查是否免费
		GetIsShowFree();
		//设置按钮
		SetBtn();

		//======显示免费购买按钮宝箱内容=====
		if(isFree)return;
		//显示限时礼包
		if(Data.self.saveIsFirstDead)ShowTimeLimit();
		//显示宠物背包
		if(UiMgr.Self.isShowBtnInWin)sg_petbagTF.gameObject.SetActive(true);

		//教学不是打开
		if(!UiMgr.Self.teachPanel.gameObject.activeSelf)
		{
			//限时礼包不显示
			if(!UiMgr.Self.timeLimit.gameObject.activeSelf)
			{
				//双倍宝箱0免费不显示
				if(!UiMgr.Self.doubleGift.ShowFreeBag0())
				{
					//显示购买宝箱提示
					UiMgr.Self.ShowGift(true);
				}
			}
		}
	}


	//设置按钮
	void SetBtn()
	{
		//免费
		freeTF.gameObject.SetActive(isFree);
		//花费
		diamondTF.gameObject.SetActive(!isFree);
	}
	//是否免费
	void GetIsShowFree()
	{
		//初始人物1死亡免费
		if(Data.self._savePlayers[Data.self.curPlayerI].level <= 0)
		{
			// At level 0 or below the revive is free until saveIsTeachResurgence is set, which
			// Relive does after a free revive at this level.
			isFree = !Data.self.saveIsTeachResurgence;
			return;
		}
		//1阶段免费复活
		if(Data.self._savePlayers[Data.self.curPlayerI].level > 0
			&& Data.self._savePlayers[Data.self.curPlayerI].level 
			< UiMgr.Self.PlayerProperty[Data.self.curPlayerI].RoleMaxlevel)
		{
			// Between level 1 and RoleMaxlevel - 1: with isStartOwn only the first death is free
			// (saveIsFirstDead still false), otherwise every death is free.
			if(Player.self.isStartOwn)
			{
				//转生后第一次死亡免费
				isFree = !Data.self.saveIsFirstDead;
			}
			else
			{
				isFree = true;
			}
			return;
		}
		//转生过后，就使用钻石复活
		isFree = false;
	}

	//显示限时礼包
	void ShowTimeLimit()
	{
		// Nothing is shown for character index 3 or when the current character already owns weapon
		// slot 3; beyond that, isShowRMBAfterDead decides.
		if(Data.self.curPlayerI==3)return;
		if(Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[3].isHave)return;

		//是在开始界面第一次死亡显示
		if(UiMgr.Self.isShowRMBAfterDead) 
		{
			UiMgr.Self.timeLimit.ShowRMB();
		}
	}
	//变强
	void BecomeStrong(GameObject _listener, object _args, params object[] _params)
	{
		// Below RoleMaxlevel this opens role selection on the current character; at or above it,
		// weapon selection on that character's current weapon. Both branches log a type 2 page
		// jump with the user id as remark.
		int id = Data.self.curPlayerI;
		//是否到了转生阶段
		if(Data.self._savePlayers[id].level < UiMgr.Self.PlayerProperty[id].RoleMaxlevel)
		{
			//日志
			PageLog log = new PageLog();
			log.type = 2;
			log.OriPage = "死亡界面";
			log.GoalPage = "人物选择";
			log.remark = UiMgr.Self.uId;
			Logment.self.setPageGoto(log);
			
			UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
			UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(id);
		}
		else
		{
			//日志
			PageLog log = new PageLog();
			log.type = 2;
			log.OriPage = "死亡界面";
			log.GoalPage = "武器选择";
			log.remark = UiMgr.Self.uId;
			Logment.self.setPageGoto(log);
			
			UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
			UiMgr.Self.weaponSelectPanel.moveWeapon.ShowWeapon((int)Data.self._savePlayers[Data.self.curPlayerI].weaponI);
		}
		//音效
		Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
		// Switches the background track to the UI music, since both branches leave gameplay.
		Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
	}


	//复活
	void Relive(GameObject _listener, object _args, params object[] _params)
	{
		// Both the Dead and Resurgence tutorial steps are checked on every revive click, whether
		// free or paid.
		Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
		
		//死亡教学
		UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Dead);
		//第一次复活教学
		UiMgr.Self.teachPanel.SetCheckAndNextTeach(TeachPanel.TeachEnum.Resurgence);
		//免费购买
		if(isFree)
		{
			//设为有用过
			if(Data.self._savePlayers[Data.self.curPlayerI].level > 0)
			{
				//第一次死亡免费
				Data.self.saveIsFirstDead = true;
			}
			else
			{
				//第一次复活免费
				Data.self.saveIsTeachResurgence = true;
			}
			// Saves the used-up free flag before the delayed revive runs.
			Data.self.SetSaveData();
			//1秒后执行
			Tool.SetCoroutine(UiMgr.Self,()=>{
				Player.self.SetRevive();
				Player.self.SetHp(0.5f);
			} ,1f);
			Data.self.SetPlaySpeakAC(resurgenceClip);

			Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);
			UiMgr.Self.deadTop.gameObject.SetActive(false);
		}
		//花费购买
		else
		{
 			//钻石不足进入商城
            int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(reLiveCostDiamond-(int)Data.self.saveDiamond);
            // Spending diamonds is tried first, and the purchase path runs only if that fails.
            // sdkId comes from the shortfall, e.g. cost 20 with 5 held asks for 15.
            if(ConsumeDiamondCost()==false)
            {
                //二次确认
                if(UiMgr.Self.IsSecondSure)
                {
                    // With IsSecondSure a confirmation panel shows the price and calls DiamondBuy
                    // on confirm; otherwise the purchase starts at once.
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    SecondSure.self.setProperty(secondSureType.Diamond,
                        UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId),
                        () => DiamondBuy(sdkId),
                        null);
                }else{
                    DiamondBuy(sdkId);
                }
            }
		}
    }

    /// <summary>
    /// On the payment success callback the purchase is credited first, then ConsumeDiamondCost is
    /// retried so the revive finishes in the same flow; retrying before the credit would find too
    /// few diamonds.
    /// </summary>
    private void DiamondBuy(int sdkId)
    {
        //直接调用SDK支付
        Payment.self.SetBuy(sdkId, () => {
            UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
            //日志
            ChargeLog log = new ChargeLog(sdkId, 0);
            Logment.self.setCharge(log);

            ConsumeDiamondCost();
        });
    }

	//消耗钻石复活
	private bool ConsumeDiamondCost()
	{
		// When SetUseDiamond reports success, the revive is scheduled, logged and the death
		// overlay hidden; on false none of this runs and Relive falls through to buying.
		if(Data.self.SetUseDiamond(reLiveCostDiamond))
		{
			//1秒后执行
			Tool.SetCoroutine(UiMgr.Self,()=>{
				Player.self.SetRevive();
			} ,1f);
			Data.self.SetPlaySpeakAC(resurgenceClip);
			//日志
			int iDiaType =  8; 
			int iDiaNum =  1;
			int iGoldType =  100; 
			int iGoldNum =  1;
			int iPropID =  8;
			int iPropNum =  1;
			// Logs the consumption with fixed codes.
			ConsumeLog log = new ConsumeLog(iDiaType,iDiaNum,iGoldType,iGoldNum,iPropID,iPropNum);
			Logment.self.setConsumeLog(log);
			
			Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);
			UiMgr.Self.deadTop.gameObject.SetActive(false);
			return true;
		}
		return false;
	}
	
	//关闭
	void Close(GameObject _listener, object _args, params object[] _params)
	{
		// The return runs as a coroutine on this component.
		UiMgr.Self.gamePanel.gameObject.SetActive(false);
		StartCoroutine(StartGoBackCapter());
		Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
    }

    IEnumerator StartGoBackCapter()
	{
		// Game over is flagged and pooled objects hidden before the scene load starts.
		Data.self.isGameOver = true;
		Data.self.objectPool.SetHideAll();
		Data.self.uiPool.SetHideAll();
		//死亡去商城日志
		Data.self.SetDeathLog();

		UiMgr.Self.loadPanel.gameObject.SetActive(true);
		//读清理场景
		Coroutine LoadCoroutine = StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene("Clear"));
		// Waits for the nested load coroutine to finish before restoring UI music and opening role
		// selection.
		yield return LoadCoroutine;
		Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);

		UiMgr.Self.deadTop.gameObject.SetActive(false);
		UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
	}

}
