/*
 * Awake caches the child sections and binds the back and next buttons; each OnEnable pushes an
 * entry onto UiMgr's UiPos and PanelAction lists, saves progress and shows the sections, and
 * OnDisable pops the last entry of each. Both buttons play a sound and run StartGoBackCapter,
 * which marks the game over, hides pooled objects and the game panel, loads the Clear scene
 * through the loading panel, then hides this panel and opens chapter select, selecting the
 * following chapter only for next.
 */
using System.Collections;
using UnityEngine;

namespace WinPanel
{
    /// <summary>
    /// 胜利界面：通关记录、星星、宝箱奖励、礼包按钮；返回选关或进入下一关
    /// 子物体 stars、box、bags、sg_petbags、back、next
    /// </summary>
    public class WinPanel : MonoBehaviour
    {
        [System.NonSerialized]
        public SG_PET_Bags sg_petbagsTF;
        private ShowStars showStars;
        private Box box;
        private BagsCtl bagsCtl;

        void Awake()
        {
            showStars = transform.Find("stars").GetComponent<ShowStars>();
            box = transform.Find("box").GetComponent<Box>();
            bagsCtl = transform.Find("bags").GetComponent<BagsCtl>();
            sg_petbagsTF = transform.Find("sg_petbags").GetComponent<SG_PET_Bags>();
            EventTriggerListener.Get(transform.Find("back").gameObject).SetEventHandle(EnumTouchEventType.OnClick, Back);
            EventTriggerListener.Get(transform.Find("next").gameObject).SetEventHandle(EnumTouchEventType.OnClick, GoNext);
        }

        // 本界面的 OnEnable 先于子物体，子物体读到的是已更新的通关章节
        void OnEnable()
        {
            UiMgr.Self.UiPos.Add(LogUiPos.WinPanel);
            // Pushed together with the UiPos entry, this action runs Back for this panel;
            // OnDisable removes the last entry of each list, so it assumes this panel's entries
            // are still on top.
            UiMgr.Self.PanelAction.Add(() => Back(gameObject, null));
            //通关新章节，选关界面显示新章节开启
            if (Data.self.curChapterI > (int)Data.self.savePassChapterI)
            {
                Data.self.savePassChapterI = Data.self.curChapterI;
                Data.self.saveIsShowNewChapter = true;
            }
            // Saves on every opening, whether or not the record changed.
            Data.self.SetSaveData();

            showStars.gameObject.SetActive(true);
            // 宝箱关闭时自己隐藏，每次打开都要激活
            box.gameObject.SetActive(true);
            bagsCtl.gameObject.SetActive(UiMgr.Self.isShowBagsInWin);
            sg_petbagsTF.gameObject.SetActive(UiMgr.Self.isShowBtnInWin);
            UiMgr.Self.ShowGift(true);
        }

        void OnDisable()
        {
            // The count checks keep an empty list from throwing.
            if (UiMgr.Self.UiPos.Count >= 1)
                UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
            if (UiMgr.Self.PanelAction.Count >= 1)
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }

        //返回选关
        void Back(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
            StartCoroutine(StartGoBackCapter(false));
        }

        //下一关
        void GoNext(GameObject _listener, object _args, params object[] _params)
        {
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
            StartCoroutine(StartGoBackCapter(true));
        }

        IEnumerator StartGoBackCapter(bool isNext)
        {
            Data.self.isGameOver = true;
            Data.self.objectPool.SetHideAll();
            Data.self.uiPool.SetHideAll();
            //通关日志
            Data.self.SetDeathLog();
            UiMgr.Self.gamePanel.gameObject.SetActive(false);

            UiMgr.Self.loadPanel.gameObject.SetActive(true);
            yield return StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene("Clear"));
            Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);

            // 加载完成后才隐藏，协程在本界面上运行
            gameObject.SetActive(false);
            CapterPanel.Capter capter = UiMgr.Self.CapterPanelTF.capterTF;
            capter.goSelectChapter();
            // e.g. with 6 entries in saveMissions, next after chapter 4 selects 5, while after 5
            // it only opens chapter select.
            int nextChapterI = Data.self.curChapterI + 1;
            if (isNext && nextChapterI < Data.self.saveMissions.Length)
            {
                capter.SelectChapter(gameObject, null, nextChapterI);
            }
        }
    }
}
