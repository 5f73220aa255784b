/*
 * Connects the game to an Android Java SDK through one static Java class reference, which
 * Initialize creates during Awake only on Android. Every wrapper checks that reference first. When
 * it is null, the wrapper returns placeholder text or -1, or does nothing. Requests that expect an
 * answer pass the name of a method on this component, and the reply later arrives as a JSON string
 * to that method. Reward replies become underscore-separated item strings that go to the
 * achievement panel. The pack-list reply fills the public flags and three Order lists that other
 * code reads. Unity runs Awake before Start, so the pack-list request in Start already has the
 * Java class to call.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Security.Cryptography;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class AldeniaManager : MonoBehaviour {
    /// <summary>
    /// Stays false until a pack-list reply arrives with "isCanPopUpnew" set to "1"; every flag
    /// below is refreshed by that reply in the same way.
    /// </summary>
    [System.NonSerialized]
    public bool IsCanPopUp = false;
    [System.NonSerialized]
    //接受礼包
    public bool IsPlayerGift = false;
    /// <summary>
    /// 是否为角色展示包打开角色页面直接弹出购买页面
    /// </summary>
    [System.NonSerialized]
    public bool IsRoleShowSgPanal = false;
    [System.NonSerialized]
    // 是否为宠物大转盘包打开时候直接弹出购买页面
    public bool IsShowPetBag = false;
    [System.NonSerialized]
    // 是否为武器大转盘包打开时候直接弹出购买页面
    public bool IsShowWeaponBag = false;
    [System.NonSerialized]
    // 是否为关卡展示包打开时候直接弹出购买页面
    public bool IsLevelShowSgPanal = false;
    [System.NonSerialized]
    // 是否为游戏内展示包打开时候直接弹出购买页面
    public bool IsShowInGame = false;
    [System.NonSerialized]
    //玩家已经购买小额付费提示
    public bool isShowSmallPriceBag = false;
    [System.NonSerialized]
    public bool IsSecondSure = true;
    [System.NonSerialized]
    public bool IsStringentPrice = true;

    /// <summary>
    /// Each of the three lists is replaced only when its reply field is non-empty; otherwise it
    /// keeps its earlier content, which starts out empty.
    /// </summary>
    [System.NonSerialized]
    public List<Order> doubleGift = new List<Order>();
    [System.NonSerialized]
    public List<Order> deadGift = new List<Order>();
    [System.NonSerialized]
    public List<Order> showGifts = new List<Order>();

    /// <summary>
    /// Null on every platform except Android, and each SDK wrapper below tests it before calling.
    /// </summary>
    private AndroidJavaClass mJavaClass;

    /// <summary>
    /// Static access point set in Awake; DontDestroyOnLoad keeps this object and its Java class
    /// across scene loads.
    /// </summary>
    public static AldeniaManager self;

    public int appId = 259;
    string NickName;
    string callBackStr;

	void Start () {
        // Runs after Awake, so Initialize has already created the Java class this request needs.
        getPacksList();
	}
	
	void Awake ()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
        self.Initialize();
	}

    /// <summary>
    /// Cache for getChannelID; it is re-queried only while it is still empty.
    /// </summary>
    string channelId = string.Empty;

    public AndroidJavaClass getCls()
    {
        return mJavaClass;
    }

    public void Initialize()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Aldeniamanager Initialize");
            mJavaClass = new AndroidJavaClass("com.joym.gamecenter.sdk.offline.api.SdkAPI");
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // The third argument is passed as an empty string; appId and the current
                    // activity identify the game to the SDK.
                    mJavaClass.CallStatic("initAPIT",activity, appId, "");
                }
            }
        }
    }

    public void LoginQHSuccess()
    {
        UiMgr.Self.isLogin360 = true;
        UiMgr.Self.startPanel.HideBtn360();
    }

    public string getNickName()
    {
        if (null!=mJavaClass)
        {
            NickName = mJavaClass.CallStatic<string>("getNickNameT");
            Debug.Log(NickName);
            // On a successful query the SDK value is prefixed with the label text; without the SDK
            // the label is followed by asterisks instead.
            return "玩家昵称："+NickName;
        }
        else
        {
            return "玩家昵称：******";
        }
    }

    public string getChannelID()
    {
        // If the SDK returns an empty id, nothing is cached, so the next call asks again.
        if (string.IsNullOrEmpty(channelId) && null != mJavaClass)
        {
            channelId = mJavaClass.CallStatic<string>("getChannelId");
        }
        return channelId;
    }

    string[] ChannelIDs = new string[] { "1000000", "2000000", "0002160", "0001582" };

    /// <summary>
    /// Also sets UiMgr.Self.isDianXin as a side effect. It returns true only for an exact match in
    /// ChannelIDs, and false when no id is available.
    /// </summary>
    public bool JudgeChannel()
    {
        channelId = getChannelID();
        if (string.IsNullOrEmpty(channelId))
            return false;
        
        // The Contains test is looser than the list check below: an id like "9921600" sets the
        // flag to true but matches no ChannelIDs entry, so the method still returns false.
        if (channelId == "0002160" || channelId.Contains("2160"))
        {
            UiMgr.Self.isDianXin = true;
        }
        else
        {
            UiMgr.Self.isDianXin = false;
        }

        for (int i = 0; i < ChannelIDs.Length; i++)
        {
            if (channelId == ChannelIDs[i])
                return true;
        }
        return false;
    }

    public string GetUserId()
    {
        if (null!=mJavaClass)
        {
            return mJavaClass.CallStatic<string>("getUid");
        }
        else
        {
            return "******";
        }
    }

    public void updateNickName(string nickName)
    {
        if (null!=mJavaClass)
        {
            mJavaClass.CallStatic("updateNickNameT",nickName,"updateNameBack");
        }
    }

    /// <summary>
    /// 更改昵称回调
    /// </summary>
    /// <param name="str"></param>
    public void updateNameBack(string str)
    {

    }

    /// <summary>
    /// The reply goes to getCdkeyBack, which closes the panel; without the SDK no reply can come,
    /// so the panel is closed here instead.
    /// </summary>
    public void getCdKey(string cdkey)
    {
        if (null != mJavaClass)
        {
            mJavaClass.CallStatic("getCDKeyT", cdkey, "getCdkeyBack");
        }
        else
        {
            UiMgr.Self.startPanel.CdKeyPanel.gameObject.SetActive(false);
        }
    }

    public void addUserItem(string value)
    {
        // Expects {"status":n,"data":[...]}; any status other than 1 is silently ignored.
        JsonData jd = JsonMapper.ToObject(value);
        int status = (int)jd["status"];
        if (status == 1)
        {
            JsonData data = jd["data"];
            for (int i = 0; i < data.Count; i++)
            {
                string str = data[i].ToString();
                // Example: "1_20_5" splits to ["1","20","5"] and is shown; entries whose first
                // field is anything else are skipped.
                string[] strData = str.Split('_');
                if (strData[0]=="1")
                {
                    addData(strData);
                }
            }
            UiMgr.Self.achievePanel.hideAchieve();
        }
    }

    public void discount(string value)
    {
        // Unlike the other reward replies, "data" here is one comma-separated string. The reward
        // is granted only inside the SetBuy callback, so nothing is added unless that purchase
        // completes.
        JsonData jd = JsonMapper.ToObject(value);
        int chargeID = (int)jd["chargeId"];
        Payment.self.SetBuy(chargeID, () =>
        {
            string data = jd["data"].ToString();
            string[] str = data.Split(',');
            for (int i = 0; i < str.Length; i++)
            {
                string[] strData = str[i].Split('_');
                if (strData[0] == "1")
                {
                    addData(strData);
                }
            }
            UiMgr.Self.achievePanel.hideAchieve();
            // The purchase is logged only after the rewards have been handed to the panel.
            ChargeLog chargeLog = new ChargeLog(chargeID, 0);
            Logment.self.setCharge(chargeLog);
        });
    }
    
    public void getCdkeyBack(string backStr)
    {
        // A cdkey reply also accepts type "3" entries, which go to the chapter achievement display
        // instead of the key rewards.
        JsonData backData = JsonMapper.ToObject(backStr);
        int status = (int)backData["status"];
        if (status ==1)
        {
            JsonData data = backData["data"];
            for (int i = 0; i < data.Count; i++)
            {
                string str = data[i].ToString();
                string[] strData = str.Split('_');
                if (strData[0]=="1")
                {
                    addData(strData);
                }
                else if (strData[0]=="3")
                {
                     UiMgr.Self.achievePanel.ShowChapterAchieve(strData);
                }
            }
            UiMgr.Self.achievePanel.hideAchieve();
        }
        else
        {
            UiMgr.Self.tipPanel.SetTip("兑换失败");
        }
        // The cdkey panel is closed on both success and failure.
        UiMgr.Self.startPanel.CdKeyPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Single place where type-"1" reward entries reach the UI.
    /// </summary>
    void addData(string[] data)
    {
        UiMgr.Self.achievePanel.ShowKeyAchieve(data);
    }

    public void getPacksList()
    {
        if (null!=mJavaClass)
        {
            mJavaClass.CallStatic("getPacksListT", "getPacksListBack");
        }
    }

    public void getPacksListBack(string backStr)
    {
        // With an empty reply every flag and list keeps its current value.
        if (string.IsNullOrEmpty(backStr))
            return;
        JsonData backJson = JsonMapper.ToObject(backStr);
        JsonData param = backJson["param"];
        // Each flag becomes true only for the exact text "1"; any other value, such as "0" or
        // "true", gives false.
        if (param["isCanPopUpnew"].ToString()=="1")
        {
            IsCanPopUp = true;
        }
        else
        {
            IsCanPopUp = false;
        }
        if (param["isSecondSurenew"].ToString()=="1")
        {
            IsSecondSure = true;
        }
        else
        {
            IsSecondSure = false;
        }
        if (param["isPlayerGiftnew"].ToString()=="1")
        {
            IsPlayerGift = true;
        }
        else
        {
            IsPlayerGift = false;
        }
        if (param["isRoleShowSgPanalnew"].ToString()=="1")
        {
            IsRoleShowSgPanal = true;
        }
        else
        {
            IsRoleShowSgPanal = false;
        }
        if (param["isShowPetBagnew"].ToString()=="1")
        {
            IsShowPetBag = true;
        }
        else
        {
            IsShowPetBag = false;
        }

        if (param["isShowWeaponBagnew"].ToString() == "1")
        {
            IsShowWeaponBag = true;
        }
        else
        {
            IsShowWeaponBag = false;
        }

        if (param["isLevelShowSgPanalnew"].ToString()=="1")
        {
            IsLevelShowSgPanal = true;
        }
        else
        {
            IsLevelShowSgPanal = false;
        }

        if (param["isShowInGamenew"].ToString() == "1")
        {
            IsShowInGame = true;
        }
        else
        {
            IsShowInGame = false;
        }

        // The "ShowBtUI" key drives IsStringentPrice; the key and the field names differ.
        if (param["ShowBtUI"].ToString() == "1")
        {
            IsStringentPrice = true;
        }
        else
        {
            IsStringentPrice = false;
        }

        if (param["isShowSmallPriceBag"].ToString() == "1")
        {
            isShowSmallPriceBag = true;
        }
        else
        {
            isShowSmallPriceBag = false;
        }



        // The same check applies to all three gift lists: an empty string leaves the existing list
        // in place.
        if ((param["DoubleGiftBox"]).ToString().Length > 0)
        {
            doubleGift = GetOrders(param["DoubleGiftBox"].ToString());
        }

        if ((param["DeadGiftBox"]).ToString().Length > 0)
        {
            deadGift = GetOrders(param["DeadGiftBox"].ToString());
        }

        if ((param["ShowGiftsbox"]).ToString().Length > 0)
        {
            showGifts = GetOrders(param["ShowGiftsbox"].ToString());
        }
    }

    /// <summary>
    /// 解析礼包配置字符串
    /// </summary>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    List<Order> GetOrders(string jsonData)
    {
        // Example: "1_2_3,4_5_6_7" yields two Orders, (1,2,3,-1) and (4,5,6,7). Entries that
        // GetOneOrder rejects are dropped, so the list can be shorter than the number of commas
        // plus one.
        List<Order> orders = new List<Order>();

        string[] strs = jsonData.Split(',');

        for (int i = 0; i < strs.Length; i++)
        {
            Order order = GetOneOrder(strs[i]);
            if (order != null)
            {
                orders.Add(order);
            }
        }

        return orders;
    }
    
    /// <summary>
    /// 解析一条礼包配置
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    Order GetOneOrder(string str)
    {
        string[] strArray = str.Split('_');
        Order order = new Order();
        // A segment without any '_' returns null, and GetOrders skips it.
        if (strArray.Length <= 1)
        {
            return null;
        }

        order.one = int.Parse(strArray[0]);
        order.two = int.Parse(strArray[1]);

        order.three = int.Parse(strArray[2]);

        // The fourth field is read only when there are exactly four parts; any other count stores
        // -1 to mark it as absent.
        if (strArray.Length == 4)
        {
            order.four = int.Parse(strArray[3]);
        }
        else
        {
            order.four = -1;
        }
        return order;
    }

    /// <summary>
    /// 礼包配置数据
    /// </summary>
    public class Order
    {
        public int one;
        public int two;
        public int three;
        public int four;

        public Order()
        {

        }

        /// <summary>
        /// The parameters are stored unchanged in the same positional order as the parsed config
        /// fields.
        /// </summary>
        public Order(int one, int two, int three, int four)
        {
            this.one = one;
            this.two = two;
            this.three = three;
            this.four = four;
        }
    }


    public void getAddRank(string type)
    {
        if (null!=mJavaClass)
        {
            mJavaClass.CallStatic("getAddRankT",type, "getRankBack");
        }
    }

    void getRankBack(string str)
    {
        
    }

    /// <summary>
    /// Tells the SDK to upload rank data first, then passes each score field through its own static
    /// setter in a fixed order.
    /// </summary>
    public void setGameData(int score, int time, int distance, int deadRoadName, int otherScore, int baseScore)
    {
        if (null!=mJavaClass)
        {
            mJavaClass.CallStatic("uploadRankDataT", "");
            mJavaClass.CallStatic("setGameScore", score);
            mJavaClass.CallStatic("setGameTime",time);
            mJavaClass.CallStatic("setGameDistance",distance);
            mJavaClass.CallStatic("setGameDeadRoadName",deadRoadName);
            mJavaClass.CallStatic("setGameOtherScore",otherScore);
            mJavaClass.CallStatic("setGameBaseScore",baseScore);
        }
    }

    /// <summary>
    /// Every value except prop is sent as an int; prop goes to the drop-count setter as a string.
    /// </summary>
    public void setActivityUI(int score,int dayCharge,int totalPrice,int level,string prop)
    {
        if (null!=mJavaClass)
        {
            mJavaClass.CallStatic("setPlayerScore",score);
            mJavaClass.CallStatic("setPlayerDayCharge",dayCharge);
            mJavaClass.CallStatic("setPlayerTotalPrice",totalPrice);
            mJavaClass.CallStatic("setPlayerLevel",level);
            mJavaClass.CallStatic("setPlayerDropCount",prop);
        }
    }
	
    public void getAcyivityUI()
    {
        if(null!=mJavaClass)
        {
            mJavaClass.CallStatic("getAdPage");
        }
    }

    //显示活动面板
    public void showActivityPanel(int uiPos)
    {
        if (null != mJavaClass)
        {
            mJavaClass.CallStatic("showInitAdByPositionT",uiPos);
        }
    }



    /// <summary>
    /// 开始查找邮件的信息，能判断有没有未读邮件
    /// </summary>
    public void GetNeverReadMailNum()
    {
        // Makes no SDK call; the mail panel refreshes its own unread-mail tip.
        UiMgr.Self.startPanel.mail.SetUnReadMailTip();
    }

    /// <summary>
    /// 打开邮件的页面一定要调用这个方法
    /// </summary>
    public void SetShowMail()
    {
        if (null != mJavaClass)
        {
            mJavaClass.CallStatic("getMailPage");
        }
    }

    /// <summary>
    /// 获取未读邮件数量
    /// </summary>
    /// <returns></returns>
    public int GetUnReadMailNum()
    {
        if (null != mJavaClass)
        {
            return mJavaClass.CallStatic<int>("getNeverReadMailNum");
        }
        else
        {
            // Returns -1 without the SDK so callers can tell "unknown" apart from zero unread
            // mails.
            return -1;
        }
    }

    public void GetActivityPage()
    {
        if (null != mJavaClass)
        {
           // A false result from the SDK means the activity center has no data, and the player is
           // told so with a tip.
           bool isHave= mJavaClass.CallStatic<bool>("getActivityPage");
            if (isHave==false)
            {
                UiMgr.Self.tipPanel.SetTip("活动中心没有数据");
            }
        }
    }

    /// <summary>
    /// 邮件奖励领取返回
    /// </summary>
    /// <param name="value"></param>
    public void giveUserReward(string value)
    {
        // Same reply shape and filtering as addUserItem: only status 1 is processed, and only
        // type-"1" entries are shown.
        JsonData jd = JsonMapper.ToObject(value);
        int status = (int)jd["status"];
        if (status == 1)
        {
            JsonData data = jd["data"];
            for (int i = 0; i < data.Count; i++)
            {
                string str = data[i].ToString();
                string[] strData = str.Split('_');
                if (strData[0] == "1")
                {
                    addData(strData);
                }
            }
            UiMgr.Self.achievePanel.hideAchieve();
        }
    }

    /// <summary>
    /// 获取是否显示公告
    /// </summary>
    /// <returns></returns>
    public bool GetIsShowGongGao()
    {
        // Shows the notice when Payment reports the CU case or the channel id is exactly
        // "2000000"; otherwise it is hidden.
        if (Payment.self.GetIsCU()||getChannelID().Equals("2000000"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
