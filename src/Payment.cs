using UnityEngine;

public class Payment : MonoBehaviour
{
	/// <summary>
	/// 单例
	/// </summary>
	public static Payment self;

	/// <summary>
	/// 支付成功操作
	/// </summary>
	private System.Action paySucceedAction;
	/// <summary>
	/// 支付失败操作
	/// </summary>
	private System.Action payLoseAction;
	/// <summary>
	/// true表示支付进行中操作
	/// </summary>
	[System.NonSerialized]
	public bool isPaying;
	/// <summary>
	/// 本次支付点位
	/// </summary>
	private int payPointI;



	void Awake()
	{
        // The latest Awake replaces the static reference, and the object persists across scene
        // loads.
        self = this;

		DontDestroyOnLoad(gameObject);

		if (Application.platform == RuntimePlatform.Android)
		{
			PaymentSDK.getInstance.initPaymentSDK();
			PaymentSDK.getInstance.setHandleName("JavaInterface");
		}
	}

	/// <summary>
	/// 支付结果处理
	/// </summary>
	/// <param name="result">Result.</param>
	public void handleResult(string result)
	{
		// Only the exact string "1" counts as success; any other result goes to the failure path.
		if (result == PaySucceed)
		{
			//每日统计
			if ((int)Data.self.saveLastPayDayOfYear == System.DateTime.Now.DayOfYear)
			{
				Data.self.saveDayPayRmbNum += (int)GetRmb(payPointI);
			}
			else
			{
				Data.self.saveLastPayDayOfYear = System.DateTime.Now.DayOfYear;
				Data.self.saveDayPayRmbNum = (int)GetRmb(payPointI);
			}
			//累积所有
			Data.self.saveAllPayRmbNum += (int)GetRmb(payPointI);

			// Every Android charge path assigns this before calling doCharge.
			paySucceedAction();
			UiMgr.Self.PlayAfterBuy();
            // Pay point 17 is left out of the purchase count.
            if (payPointI != 17) Data.self.savePayNum += 1;
		}
		else
		{
			if (payLoseAction != null)
			{
				payLoseAction();
			}
		}

		// This is cleared for success and failure alike, so the next purchase is accepted again.
		isPaying = false; //取消支付的操作判定
	}

	private const string PaySucceed = "1"; // 表示支付成功

	/// <summary>
	/// 获取对应支付点的真钱
	/// </summary>
	/// <returns>The rmb.</returns>
	/// <param name="payPointI">Pay点I.</param>
	private float GetRmb(int payPointI)
	{
		// An unknown pay point is priced at 0, so the totals stay unchanged.
		if (ReadData.self.DicData.ContainsKey(payPointI))
		{
			return ReadData.self.DicData[payPointI].Price;
		}
		return 0;
	}

	/// <summary>
	/// 是否是超值礼包
	/// </summary>
	/// <returns><c>true</c>, if charge way was gifted, <c>false</c> otherwise.</returns>
	/// <param name="index">Index.</param>
	public bool IsGiftCharge(int index)
	{
		int[] giftIs = { 6, 7, 8, 9 ,16, 17 ,21 ,22,23,27,28};

		return -1 != System.Array.IndexOf(giftIs, index);
	}


	/// <summary>
	/// 支付
	/// </summary>
	/// <param name="index">道具ID.</param>
	/// <param name="succeedAction">Succeed action.</param>
	public void SetBuy(int index, System.Action succeedAction)
	{
		// Calls made while a charge is pending are dropped and neither action runs; only
		// handleResult clears the flag.
		if (isPaying) return;

        // Set before the platform branch, so it happens even when the gift pop-up takes over.
        if(index == 10)
            MissionOrderCensor.self.RecordForCharge10 = Data.self.curPlayerI;

		// 安卓支付SDK
		if (Application.platform == RuntimePlatform.Android)
		{
            // A non-gift purchase is sent to the gift pop-up when GetBwc is true and the panel is
            // hidden. No charge starts here and isPaying stays false.
            if (!IsGiftCharge(index) && PaymentSDK.getInstance.GetBwc() && !UiMgr.Self.popupGiftPanel.gameObject.activeSelf)
            {
                UiMgr.Self.popupGiftPanel.SetPopUp(index, succeedAction);
            }
            else
            {
                paySucceedAction = succeedAction;
                // This overload has no failure callback. Clearing it stops a failure from running
                // an earlier purchase's action.
                payLoseAction = null;
				isPaying = true;
 				payPointI = index;

				PaymentSDK.getInstance.doCharge(index);
            }
		}
		else
		{
			// Off Android the purchase succeeds at once and no spend totals are recorded.
			succeedAction();
			UiMgr.Self.PlayAfterBuy();
            payPointI = index;
            if (payPointI != 17) Data.self.savePayNum += 1;
		}
	}

	/// <summary>
	/// 支付大钱
	/// </summary>
	/// <param name="index">道具ID.</param>
	/// <param name="succeedAction">Succeed action.</param>
	public void SetBigBuy(int index,string channel, System.Action succeedAction)
	{
		if (isPaying) return;

		// 安卓支付SDK
		if (Application.platform == RuntimePlatform.Android)
		{
            paySucceedAction = succeedAction;
            payLoseAction = null;
			isPaying = true;
 			payPointI = index;

            PaymentSDK.getInstance.doCharge(index, channel);
		}
		else
		{
            succeedAction();
            UiMgr.Self.PlayAfterBuy();
            if (payPointI != 17) Data.self.savePayNum += 1;
        }
	}

	public void SetBuy(int index, System.Action succeedAction, System.Action loseAction)
	{
		if (isPaying) return;

		// 安卓支付SDK
		if (Application.platform == RuntimePlatform.Android)
		{
			paySucceedAction = succeedAction;
			payLoseAction = loseAction;
			isPaying = true;
			payPointI = index;

            PaymentSDK.getInstance.doCharge(index);
		}
		else
		{
			succeedAction();
			payPointI = index;
			UiMgr.Self.PlayAfterBuy();
        }
	}

	#region 计费SDK 退出，关于，帮助，更多游戏 / 协议————————————————————————————————————

	/// <summary>
	/// 退出游戏
	/// </summary>
	public void ExitGame()
	{
		// Saves and then reloads before handing the exit to the SDK.
		Data.self.SetSaveData();
		Data.self.SetLoadData();
		// 安卓支付SDK
	
		using (AndroidJavaClass jc = new AndroidJavaClass("com.joym.PaymentSdkV2.PaymentJoy"))

		using (AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject>("currentActivity")) {
				jc.CallStatic("exitGame", new object[] {	jo	});
			}
		}
	}

	/// <summary>
	/// 关于
	/// </summary>
	/// <returns>The about.</returns>
	public string GetAbout()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.joym.PaymentSdkV2.PaymentJoy"))
		
		using (AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject>("currentActivity")) {
				return jc.CallStatic<string>("getaboutstr");
			}
		}
	}


	/// <summary>
	/// 帮助
	/// </summary>
	/// <returns>The help.</returns>
	public string GetHelp()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.joym.PaymentSdkV2.PaymentJoy"))

		using (AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc2.GetStatic<AndroidJavaObject>("currentActivity")) {
				return jc.CallStatic<string>("gethelpstr");
			}
		}
	}

	/// <summary>
	/// 获取是否有更多游戏
	/// </summary>
	/// <returns><c>true</c>, if is more game was gotten, <c>false</c> otherwise.</returns>
	public bool GetIsMoreGame()
	{
		if(Application.platform == RuntimePlatform.Android)
			return PaymentSDK.getInstance.haveMoreGame();

		return false;
	}

	public void SetMoreGame()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (GetIsMoreGame())
			{
				PaymentSDK.getInstance.startMoreGame();
			}
		}
	}

	#endregion
	#region 协议————————————————————————————————————————

	/// <summary>
	/// 是否有网络
	/// </summary>
	/// <returns><c>true</c>, if have internet was gotten, <c>false</c> otherwise.</returns>
	public bool GetIsHavaInternet()
	{
		// Off Android the device is always treated as online.
		if(Application.platform != RuntimePlatform.Android)
			return true;
		
		return PaymentSDK.getInstance.isHavaInternet();
	}

	/// <summary>
	/// 初始化运营商 保持SIM卡必需成功获取
	/// </summary>
	public void InitOperator()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			PaymentSDK.getInstance.initOperator();
		}
	}

	/// <summary>
	/// 如果没有网络则出现提示框进入设置界面
	/// </summary>
	public void SetMobileNet()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			PaymentSDK.getInstance.setMobileNet();
		}
	}

	/// <summary>
	/// 支付方式 WIFI 4G SMS
	/// </summary>
	/// <returns>The type of the pay.</returns>
	public string GetPayType()
	{
		if(Application.platform == RuntimePlatform.Android)
			return PaymentSDK.getInstance.GetPayType();
		
		return "SMS";
	}

	/// <summary>
	/// 是否是电信
	/// </summary>
	/// <returns><c>true</c>, if is ct was gotten, <c>false</c> otherwise.</returns>
	public bool GetIsCT()
	{
		if(Application.platform == RuntimePlatform.Android)
			return PaymentSDK.getInstance.isCT();
		
		return false;
	}

	/// <summary>
	/// 是否是联通
	/// </summary>
	/// <returns><c>true</c>, if is cu was gotten, <c>false</c> otherwise.</returns>
	public bool GetIsCU()
	{
		if(Application.platform == RuntimePlatform.Android)
			return PaymentSDK.getInstance.IsCUCard;
		
		return false;
	}
	#endregion
}
