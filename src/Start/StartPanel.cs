using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Start
{
    public class StartPanel : MonoBehaviour
    {

        public ButtonClick buttonClick;

        public Transform GongGaoPanel;

        public Transform AboutPanel;

        public Transform HelpPanel;

        public Transform CdKeyPanel;

        public Text uidText;

        public Transform StartBtn;

        public Transform SetBtn;

        public Transform CloseBtn;

        public OnLineBag onLineBag;

        public Activity activity;
        public Mail mail;

        public Transform btn360;


        bool isShowed;


        void Awake()
        {
            EventTriggerListener.Get(CloseBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, SetExitGame);
            EventTriggerListener.Get(StartBtn.GetChild(0).gameObject).SetEventHandle(EnumTouchEventType.OnClick, StartGame);

            EventTriggerListener.Get(btn360.GetChild(0).gameObject).SetEventHandle(EnumTouchEventType.OnClick, SetLandScape);

            isShowed = false;

            if (AldeniaManager.self.JudgeChannel())
            {
                UiMgr.Self.isStringentPrice = true;
            }
            else
            {
                UiMgr.Self.isStringentPrice = AldeniaManager.self.IsStringentPrice;
            }
        }

        void Start()
        {
            Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
            UiMgr.Self.uId = AldeniaManager.self.GetUserId();

            uidText.text = "玩家编号：" + UiMgr.Self.uId;

            //计费手机直接使用，否则判断
            if (Payment.self.GetIsHavaInternet())
                Payment.self.InitOperator();
            else
            {
                onLineBag.gameObject.SetActive(true);
            }

            UiMgr.Self.isCanShowBigCharge = Payment.self.GetPayType().Contains("CHANNEL");
            UiMgr.Self.isLogin360 = false;

            AldeniaManager.self.JudgeChannel();

            if (Payment.self.GetIsCT() || UiMgr.Self.isDianXin)
            {
                Data.self.saveBuyThLib =true;
                Data.self.SetSaveData();
            }


            if (AldeniaManager.self.GetIsShowGongGao())
                GongGaoPanel.gameObject.SetActive(true);

        }

        void OnEnable()
        {
            StartCoroutine(ShowStart());

            UiMgr.Self.UiPos.Add(LogUiPos.start);


            UiMgr.Self.PanelAction.Add(() => { SetExitGame(gameObject, null); });


        }

        void OnDisable()
        {
            if (UiMgr.Self.UiPos.Count >= 1)
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);

            if (UiMgr.Self.PanelAction.Count >= 1)
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);


            StartBtn.gameObject.SetActive(false);
            SetBtn.gameObject.SetActive(false);

            CloseBtn.gameObject.SetActive(false);
            btn360.gameObject.SetActive(false);

            mail.gameObject.SetActive(false);
            activity.gameObject.SetActive(false);
        }


        IEnumerator ShowStart()
        {
            yield return new WaitForSeconds(2.5f);

            StartBtn.gameObject.SetActive(true);
            SetBtn.gameObject.SetActive(true);
            CloseBtn.gameObject.SetActive(true);


            mail.gameObject.SetActive(true);
            activity.gameObject.SetActive(true);

            if (Data.self.buildType == BuildType.QHO &&  SanLiuLing.self !=null && !UiMgr.Self.isLogin360)
                btn360.gameObject.SetActive(true);

            if (Payment.self.GetIsHavaInternet() && !Data.self.saveYiMao && !isShowed)
            {
                isShowed = true;

                getPublicMessage();
            }

            UiMgr.Self.ShowGift(true);

            ADMgr.ShowThirdAdView(ADPos.封面X);

            var moc = AldeniaManager.self.GetComponent<MissionOrderCensor>();
            if (moc != null)
            {
                moc.ProcessMissionOrder();
            }
        }


        void StartGame(GameObject _listener, object _args, params object[] _params)
        {
            gameObject.SetActive(false);
            UiMgr.Self.sgPanel.beShowSg = true;

            UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);

            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[2]);
        }

        void SetExitGame(GameObject _listener, object _args, params object[] _params)
        {
            Payment.self.ExitGame();

            Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);

        }

        public void HideBtn360()
        {
            btn360.gameObject.SetActive(false);
        }

        public void SetLandScape(GameObject _listener, object _args, params object[] _params)
        {
            SanLiuLing.self.SetLandScape();
        }

        public void Login()
        {
            AnZhi.self.Login();
        }

        void getPublicMessage()
        {
#if !UNITY_WEBGL || UNITY_EDITOR
            AldeniaManager.self.setActivityUI(0,
    (int)Data.self.saveDayPayRmbNum,
    (int)Data.self.saveAllPayRmbNum,
    (int)Data.self.savePassChapterI +1,
    GetCurPlayerItemID().ToString() + "_1_" + Data.self._savePlayers[Data.self.curPlayerI].level.ToString() + ",3_" + Data.self.saveBeStrongNum.ToString() + "_0");

            AldeniaManager.self.getAcyivityUI();//游戏活动内容
#endif
        }

        int GetCurPlayerItemID()
        {
            int index = Data.self.curPlayerI;
            int itemId = -1;

            switch (index)
            {
                case 0:
                    itemId = 5;
                    break;
                case 1:
                    itemId = 6;
                    break;
                case 2:
                    itemId = 7;
                    break;
                case 3:
                    itemId = 35;
                    break;
            }

            if (itemId < 0)
                Debug.Log("Data.self.curPlayerI is error!");

            return itemId;
        }
    }
}
