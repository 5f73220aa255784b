/*
 * Top bar that mirrors the coin, diamond and strength balances from Data.self and handles its
 * three buttons. Update calls refresh every frame, but a text is rewritten only when its cached
 * value differs, and the -1 starting caches force the first write. The diamond and coin buttons
 * open the mall. The strength button sells 10 strength for 20 diamonds after a confirmation, and
 * buys the missing diamonds through Payment when the balance is short.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopComponent : MonoBehaviour {
	public static TopComponent self;
	private GameObject diamond;
	private GameObject coin;
	private GameObject strength;
	public Text StrengthNow;
	public Text StrengthTotal;
	public Text CoinText;
	public Text DiamondText;
	public GameObject ParentObj;
	private int StrengthNowShow=-1;
	private int StrengthTotalShow=-1;
	private int CoinShow=-1;
	private int DiamondShow=-1;
	/// <summary>
	/// Index 0 is the strength gained and index 1 the diamond price of one purchase.
	/// </summary>
	private int[] DiamondStrength=new int[2]{10,20};
	[System.NonSerialized]
	public int StrengthItemId=34;
	static readonly string diamondStr="ThreeBody/Diamond/ImaBtn";
	static readonly string coinStr="ThreeBody/coin/ImaBtn";
	static readonly string strengthStr="ThreeBody/strength/ImaBtn";
	void Awake()
	{
		// Static access point; the last instance to wake replaces any earlier one.
		self=this;
		refresh();
		diamond=transform.Find(diamondStr).gameObject;
		coin=transform.Find(coinStr).gameObject;
		strength=transform.Find(strengthStr).gameObject;
		EventTriggerListener.Get(diamond).SetEventHandle(EnumTouchEventType.OnClick, GoMall);
		EventTriggerListener.Get(coin).SetEventHandle(EnumTouchEventType.OnClick, GoMall);
		EventTriggerListener.Get(strength).SetEventHandle(EnumTouchEventType.OnClick, BuyStrength);
	}
	void OnEnable () {
		updateStrengthTotal();
	}
	// Update is called once per frame
	void Update () {
		refresh();
	}
	void refresh(){
		if(CoinShow!=(int)Data.self.saveCoin){
			CoinShow=Data.self.saveCoin;
			if(CoinText!=null)
			CoinText.text=CoinShow.ToString();
		}
		if(DiamondShow!=(int)Data.self.saveDiamond){
			DiamondShow=Data.self.saveDiamond;
			if(DiamondText!=null)
			DiamondText.text=DiamondShow.ToString();
		}
		if(StrengthNowShow!=(int)Data.self.saveStrength){
			StrengthNowShow=Data.self.saveStrength;
			if(StrengthNow!=null)
			StrengthNow.text=StrengthNowShow.ToString();
		}
	}
	public void updateStrengthTotal(){
		// The cap is 40 for VIP3 players and 20 otherwise; ConsumeDiamond clamps to this cached
		// value, so call this again after VIP status changes.
		StrengthTotalShow=Data.self.saveIsVip3 ? 40 : 20;
		if(StrengthTotal!=null)
			StrengthTotal.text="/"+StrengthTotalShow;
	}
	void GoMall(GameObject _listener, object _args, params object[] _params)
	{
		if(UiMgr.Self.gamePanel.gameObject.activeSelf){
			UiMgr.Self.gamePanel.SetJoySticMove();
			UiMgr.Self.gamePanel.SetRunAttackMove();
			UiMgr.Self.gamePanel.SetAttackMove ();
		}
		UiMgr.Self.mallCenter.OpenMallPanel(ParentObj);
		Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
	}
	bool ConsumeDiamond(int DiamondNum){
		if(Data.self.SetUseDiamond(DiamondNum)){
			Data.self.saveStrength+=DiamondStrength[0];
			// Clamps to the cap, e.g. 15 strength plus 10 on a cap of 20 ends at 20.
			Data.self.saveStrength= Data.self.saveStrength >= StrengthTotalShow ? StrengthTotalShow : (int)Data.self.saveStrength;
			Data.self.SetSaveData();
			int itemId=StrengthItemId;
			int Itemnums=1;
			int ItemPrice=DiamondNum;
			int type=1;
			int BuyItemId=StrengthItemId;
			int BuyItemnums=1;
			ConsumeLog Cog = new ConsumeLog( itemId ,  Itemnums ,  ItemPrice ,  type ,  BuyItemId ,  BuyItemnums  );
			Logment.self.setConsumeLog(Cog);
			return true;
		}
		return false;
	}
	void BuyStrength (GameObject _listener, object _args, params object[] _params)
	{
		// Uses the same 40/20 caps as updateStrengthTotal but reads VIP status directly.
		if((Data.self.saveIsVip3 && Data.self.saveStrength>=40) || (!Data.self.saveIsVip3 && Data.self.saveStrength>=20)){
			UiMgr.Self.tipPanel.SetTip("当前体力已满！");
		}else{
			UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
			UiMgr.Self.secondSurePanel.setProperty(secondSureType.Strength,DiamondStrength,()=>{BuyStrengthWithDiamond();});}
	}
	void BuyStrengthWithDiamond () {
		// Diamonds are bought only when spending the 20 fails, after a second confirmation if
		// IsSecondSure is set.
		if(!ConsumeDiamond(DiamondStrength[1])){
			if(UiMgr.Self.IsSecondSure){
				UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
				UiMgr.Self.secondSurePanel.setProperty(secondSureType.Diamond,
				UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(DiamondStrength[1]-(int)Data.self.saveDiamond)),()=>{DiamonBuy();});
			}else{
				DiamonBuy();
			}
		}
	}
	void DiamonBuy () {
		// Buys a pack for the shortfall, e.g. 20 needed with 5 held asks for 15; the callback
		// credits the pack and retries the spend.
		int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(DiamondStrength[1]-(int)Data.self.saveDiamond);
		Payment.self.SetBuy(sdkId,()=>{
			UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
			ChargeLog Cog = new ChargeLog(sdkId,0);
			Logment.self.setCharge(Cog);
			ConsumeDiamond(DiamondStrength[1]);
		});
	}
}
