/*
 * Toggles a button that opens UiMgr's gbPanel: showGB shows it only after chapter 1 is passed and
 * while _savePlayers[3] has level 0, and Update hides it once that level turns positive. A click
 * logs the page change and then opens the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CapterPanel;

public class GBBtn : MonoBehaviour {

    public Transform tipTF;
	// Use this for initialization
	void Awake () {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, showGBPanel);
	}
	
	// Update is called once per frame
	void Update () {
        if ((int)Data.self._savePlayers[3].level > 0)
        {
            gameObject.SetActive(false);
        }
	}
    public void showGB()
    {
        if ((int)Data.self.savePassChapterI>=1&& (int)Data.self._savePlayers[3].level ==0)
        {
            gameObject.SetActive(true);
            // The tip mark follows the saved saveShowNewSpTip flag.
            if (Data.self.saveShowNewSpTip)
            {
                tipTF.gameObject.SetActive(true);
            }
            else
            {
                tipTF.gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }

    }
    public void showGBPanel(GameObject _listener, object _args, params object[] _params)
    {
       
            PageLog cLog = new PageLog();
            cLog.type = 2;
            // OriPage is set only when opened from the chapter panel; otherwise it keeps its
            // default.
            if (UiMgr.Self.CapterPanelTF.gameObject.activeSelf)
            {
                cLog.OriPage = "选关界面";
            }
            cLog.GoalPage = "果宝战神合成界面";
            cLog.remark = UiMgr.Self.uId;
            Logment.self.setPageGoto(cLog);
            UiMgr.Self.gbPanel.gameObject.SetActive(true);
    }
}
