/*
 * PaymentResultCode holds the int codes returned by getResult and the string charge-status
 * constants. PaymentSDK is a lazily created singleton around one static Java payment class.
 * initPaymentSDK must run first, because every other method uses mJavaClass without a null check.
 * Most wrappers fetch Unity's current Android activity through UnityPlayer.currentActivity and
 * hand it to the Java call. A charge is started with doCharge, and its outcome is read later with
 * getResult.
 */
using UnityEngine;

public class PaymentResultCode
{
    /// <summary>
    /// Values that getResult returns: 1 means success, 2 means failure, and -1 means no result has
    /// come back yet.
    /// </summary>
    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;

    public const string CHARGE_SUCCESS = "1";
    public const string CHARGE_FAILED = "2";
}

public class PaymentSDK
{

    /// <summary>
    /// Created on the first read of getInstance and reused after that; the constructor is private,
    /// so no other instance can be made.
    /// </summary>
    private static PaymentSDK mInstance = null;

    private AndroidJavaClass mJavaClass;

    private PaymentSDK()
    {
    }

    public static PaymentSDK getInstance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new PaymentSDK();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Set before the Java class is created, so a second initPaymentSDK call only logs and returns.
    /// </summary>
    bool isCreated = false;

    /// <summary>
    /// 初始化SDK
    /// SDK初始化后，再进行检测计费点是否可用
    /// </summary>
    public void initPaymentSDK()
    {
        if (isCreated)
        {
            Debug.Log("already created");
            return;
        }
        isCreated = true;
        mJavaClass = new AndroidJavaClass("com.joym.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("onCreate", activity);
            }
        }
    }

    /// <summary>
    /// 直接进行计费
    /// </summary>
    public void doCharge(int chargeIndex)
    {
        // Returns nothing; the caller has to poll getResult with the same chargeIndex to learn the
        // outcome.
        mJavaClass.CallStatic("doCharge", chargeIndex);
    }

    /// <summary>
    /// Same as the one-argument overload, but it also passes a channel string to the Java side.
    /// </summary>
    public void doCharge(int chargeIndex,string channel)
    {
        Debug.Log("++++++++4");
        mJavaClass.CallStatic("doCharge", chargeIndex, channel);
    }


    /// <summary>
    /// 获取计费结果
    /// </summary>
    /// <param name="chargeIndex"></param>
    /// <returns>
    /// 1 成功 
    /// 2 失败
    /// -1 无信息返回
    /// </returns>
    public int getResult(int chargeIndex)
    {
        // The return value is one of the PAYMENT_* codes above.
        return mJavaClass.CallStatic<int>("getResult", chargeIndex);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void exitGame()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("exitGame", activity);
            }
        }
    }


    public bool haveMoreGame()
    {
        return mJavaClass.CallStatic<bool>("haveMoreGame");
    }

    /// <summary>
    /// 游戏进入中断状态
    /// </summary>
    public void pause()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("pause", activity);
            }
        }
    }

    /// <summary>
    /// 启动更多游戏
    /// </summary>
    public void startMoreGame()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("startMoreGame", activity);
            }
        }
    }

    /// <summary>
    /// 判断音乐是否开启
    /// </summary>
    /// <returns></returns>
    public bool isMusic()
    {
        // The Java method being called is named "isMusicon".
        return mJavaClass.CallStatic<bool>("isMusicon");
    }

    public void setHandleName(string name)
    {
        mJavaClass.CallStatic("setHandleName",name);
    }

    public bool isHavaInternet()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Internet availability is decided by the Java side, using the activity passed to
                // it.
                return mJavaClass.CallStatic<bool>("IsHaveInternet",activity);
            }
        }
    }

    public bool isCT()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return mJavaClass.CallStatic<bool>("isCT");
            }
        }
    }

    private string GetPhoneCardSymbol()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return mJavaClass.CallStatic<string>("getPcardType", activity);
            }
        }
    }

    /// <summary>
    /// Queries the SDK on every read without caching; it is true only for the exact string "CU".
    /// </summary>
    public bool IsCUCard
    {
        get
        {
            string str = GetPhoneCardSymbol();
            return str == "CU";
        }
    }

    public void initOperator()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("initOperator",activity);
            }
        }
    }

    public void setMobileNet()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Always passes true as the second argument.
                mJavaClass.CallStatic("setMobileNet",activity,true);
            }
        }
    }

    public string GetPayType()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return mJavaClass.CallStatic<string>("getPayType");
            }
        }
    }

    public bool GetBwc()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return mJavaClass.CallStatic<bool>("getBwc");
            }
        }
    }
}
