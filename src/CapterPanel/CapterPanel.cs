/*
 * Hosts the chapter-selection screen, holding the Capter strip, boss panel, progress view and
 * GBBtn. OnEnable appends a UI position and a back action to UiMgr's lists, and OnDisable removes
 * the last entry of each, so the two must stay paired. Back returns to role selection.
 * showRewardSP grants at most one pending fragment per call, based on the passed chapter index.
 */
using UnityEngine;
using System;

namespace CapterPanel
{
    public class CapterPanel : MonoBehaviour
    {

        [NonSerialized]
        public int selectLevel;
        [HideInInspector]
        public bool isProgressShow;//进度条是否显示
        public Capter capterTF;//选关
        public BossChapter bossChapter;//boss关选择
        public ShowProgress showProgress;//显示章节进度条
        public GBBtn gbzsBtn;
        public GameObject close;
        /// <summary>
        /// Set only when the MT fragment is granted, so the reward animation's callback opens the
        /// GB panel just for that reward.
        /// </summary>
        private bool showSP_MT;

        void Awake()
        {
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        }
        void OnEnable()
        {
            // The activity panel appears only once chapter 1 or later has been passed.
            if ((int)Data.self.savePassChapterI > 0)
            {
                AldeniaManager.self.showActivityPanel(3);
            }
            if (isProgressShow)//进度条开启
            {
                showProgress.gameObject.SetActive(true);
            }
            UiMgr.Self.UiPos.Add(LogUiPos.selectCapter);
            // A global back handler can close this panel through this action; OnDisable removes
            // the last entry, assuming nothing was added after it.
            UiMgr.Self.PanelAction.Add(() => Back(gameObject,null));
            gbzsBtn.showGB();
            // showRewardSP may grant and save a fragment here; the gift is shown only when nothing
            // was granted and at least chapter 1 is passed.
            if (!showRewardSP() && (int)Data.self.savePassChapterI >= 1)
            {
                UiMgr.Self.ShowGift(true);
            }
            ADMgr.ShowThirdAdView(ADPos.选关界面X);
        }

        void Back(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
            gameObject.SetActive(false);
            UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
        }
        void OnDisable()
        {
            if (showProgress.gameObject.activeSelf)
            {
                showProgress.gameObject.SetActive(false);
            }
            if (UiMgr.Self.UiPos.Count >= 1)
            {
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            }
            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
        }

        #region 果宝碎片赠送
        /// <summary>
        /// Returns false at once when _savePlayers[3] has level 1 or more. Otherwise it checks
        /// thresholds 1, 7, 11, 15 and 19 in order and grants only the first fragment type still at
        /// zero: with 12 passed, MT owned and PT at zero, PT is granted even though CM also
        /// qualifies.
        /// </summary>
        public bool showRewardSP()
        {
            showSP_MT = false;
            if ((int)Data.self._savePlayers[3].level >= 1)//玩家不解锁合成兔八哥
            {
                return false;
            }
            bool isShow = false;
            if ((int)Data.self.savePassChapterI >= 1 && (int)Data.self.saveSuiPian[(int)(Data.Temp_SP.MT)] <= 0)//玩家不解锁合成兔八哥
            {
                UiMgr.Self.gamerewardPanel.setText("蜜桃战宝碎片X1");
                UiMgr.Self.gamerewardPanel.setSuiPianReward(Data.Temp_SP.MT);
                Data.self.addSP(Data.Temp_SP.MT);
                isShow = true;
                showSP_MT = true;
            }
            else if ((int)Data.self.savePassChapterI >= 7 && (int)Data.self.saveSuiPian[(int)(Data.Temp_SP.PT)] <= 0)
            {
                UiMgr.Self.gamerewardPanel.setSuiPianReward(Data.Temp_SP.PT);
                Data.self.addSP(Data.Temp_SP.PT);
                UiMgr.Self.gamerewardPanel.setText("葡萄战宝碎片X1");
                isShow = true;
            }
            else if ((int)Data.self.savePassChapterI >= 11 && (int)Data.self.saveSuiPian[(int)(Data.Temp_SP.CM)] <= 0)
            {
                UiMgr.Self.gamerewardPanel.setSuiPianReward(Data.Temp_SP.CM);
                Data.self.addSP(Data.Temp_SP.CM);
                UiMgr.Self.gamerewardPanel.setText("草莓战宝碎片X1");
                isShow = true;
            }
            else if ((int)Data.self.savePassChapterI >= 15 && (int)Data.self.saveSuiPian[(int)(Data.Temp_SP.XC)] <= 0)
            {
                UiMgr.Self.gamerewardPanel.setSuiPianReward(Data.Temp_SP.XC);
                Data.self.addSP(Data.Temp_SP.XC);
                UiMgr.Self.gamerewardPanel.setText("香橙战宝碎片X1");
                isShow = true;
            }
            else if ((int)Data.self.savePassChapterI >= 19 && (int)Data.self.saveSuiPian[(int)(Data.Temp_SP.XG)] <= 0)
            {
                UiMgr.Self.gamerewardPanel.setSuiPianReward(Data.Temp_SP.XG);
                Data.self.addSP(Data.Temp_SP.XG);
                UiMgr.Self.gamerewardPanel.setText("小果战宝碎片X1");
                isShow = true;
            }
            // A grant is saved at once, the button refreshed, and the reward panel flies the
            // fragment to gbzsBtn.
            if (isShow)
            {

                Data.self.SetSaveData();
                gbzsBtn.showGB();
                UiMgr.Self.gamerewardPanel.setSpMoveTF(gbzsBtn.transform, () =>
                {
                    // The GB panel opens only if the chapter panel is still open when the
                    // animation ends.
                    if (UiMgr.Self.CapterPanelTF.gameObject.activeSelf && showSP_MT)
                    {
                        gbzsBtn.showGBPanel(gameObject, null);
                    }
                });
                UiMgr.Self.gamerewardPanel.gameObject.SetActive(true);
                return true;
            }
            return false;
        }
        #endregion

    }


}
