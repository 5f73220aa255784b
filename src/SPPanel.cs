/*
 * Panel describing one collectible shard type selected by spIndex. The caller sets spIndex before
 * activating it, and OnEnable then fills the name, the image from the reward panel and the text
 * rows. Its two buttons close it and, depending on spIndex, open another pack panel or close
 * gbPanel.
 */
using UnityEngine;
using UnityEngine.UI;
public class SPPanel : MonoBehaviour {
    [System.Serializable]
    public class SpInform
    {
        public string spname;
        public string[] gettext;
    }
    public Transform nameTF;
    public Transform showtextTF;
    public Transform spImgTF;
    public SpInform[] spInform;
    [System.NonSerialized]
    public int spIndex;

    public GameObject close;
    public GameObject btn0;
    public GameObject btn1;
    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
        EventTriggerListener.Get(btn0).SetEventHandle(EnumTouchEventType.OnClick, btnGoGet, 0);
        EventTriggerListener.Get(btn1).SetEventHandle(EnumTouchEventType.OnClick, btnGoGet, 1);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(() => Back(gameObject));
        showSpText();
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    void showSpText()
    {
        nameTF.transform.GetComponent<Text>().text = spInform[spIndex].spname;
        spImgTF.GetComponent<RawImage>().texture = UiMgr.Self.gamerewardPanel.img_SP[spIndex];
        // Rows beyond the available text lines are hidden: 3 lines with 5 child rows show rows 0-2
        // and hide 3-4.
        for (int i = 0; i < showtextTF.childCount; ++i)
        {
            if (i < spInform[spIndex].gettext.Length)
            {
                // Each row must have a child named "Text" holding a Text component.
                showtextTF.GetChild(i).FindChild("Text").GetComponent<Text>().text = spInform[spIndex].gettext[i];
                showtextTF.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                showtextTF.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    private void btnGoGet(GameObject _listener, object _args, params object[] _params)
    {
        // The 0 or 1 given when the buttons were registered in Awake.
        int index = (int)_params[0];
        // Closing first pops this panel's PanelAction entry before any other panel is opened.
        Back(gameObject);
        if (index == 0)
        {
            // Button 0 opens xcPanel for indexes 2 and 4 and xgPanel for 0 and 6; any other index
            // only closes gbPanel if it is open.
            if (spIndex == 4 || spIndex == 2)
            {
                UiMgr.Self.xcPanel.OpenPanel(false);
            }
            else if (spIndex == 0 || spIndex == 6)
            {
                UiMgr.Self.xgPanel.OpenPanel(false);
            }
            else if (UiMgr.Self.gbPanel.gameObject.activeSelf)
            {
                UiMgr.Self.gbPanel.gameObject.SetActive(false);
            }
        }
        else if(UiMgr.Self.gbPanel.gameObject.activeSelf)
        {
            UiMgr.Self.gbPanel.gameObject.SetActive(false);
        }
    }
	//关闭面板
	void Back(GameObject _listener, object _args = null, params object[] _params)
	{
		gameObject.SetActive(false);
	}
}
