/*
 * Button that opens the pet selection panel and hides itself while a game, win or chapter screen
 * is showing. Each click logs a page change whose origin depends on which select screen is open,
 * then passes ParentObj to the pet select panel.
 */
using UnityEngine;

public class PetBtn : MonoBehaviour 
{
	public GameObject ParentObj;
	// Use this for initialization
	void Awake () {
		EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenPetPanel);
	}
	
	// Update is called once per frame
	void Update () {
        // Checked every frame, so the button hides as soon as any of these screens becomes active,
        // and nothing here turns it back on.
        if (UiMgr.Self.gamePanel.gameObject.activeSelf || UiMgr.Self.GameWinPanelTF.gameObject.activeSelf || UiMgr.Self.CapterPanelTF.gameObject.activeSelf)
        {
            gameObject.SetActive(false); ;
        }
	}

	void OpenPetPanel(GameObject _listener, object _args, params object[] _params)
	{
		PageLog pageLog = new PageLog();
		pageLog.type = 2;
        // If neither select screen is active, OriPage keeps its default value.
        if (UiMgr.Self.roleSelectPanel.gameObject.activeSelf)
        {
            pageLog.OriPage = "选人界面";
        }
        else if (UiMgr.Self.weaponSelectPanel.gameObject.activeSelf)
        {
            pageLog.OriPage = "武器选择界面";
        }
        pageLog.GoalPage = "宠物选择";
		pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);
        UiMgr.Self.petSelectPanel.OpenPetSelectPanel(ParentObj);
	}
}
