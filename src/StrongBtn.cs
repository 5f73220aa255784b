/*
 * Button that opens the strengthening panel and each frame shows a tip marker when the current
 * role, one of its weapons or an owned pet can still be upgraded.
 */
using UnityEngine;

public class StrongBtn : MonoBehaviour {
	
    public Transform strong_tipTF;

    void Awake()
    {
        EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenStrongPanel);
    }

    void Update()
    {
        if (strong_tipTF)
        {
            showStrongTip();
        }
    }

    void showStrongTip()
    {
        // Hidden first so the marker stays off unless one of the checks below finds something to
        // upgrade, and the first match ends the method.
        strong_tipTF.gameObject.SetActive(false);
        // Current role below its RoleMaxlevel is enough.
        if (Data.self._savePlayers[Data.self.curPlayerI].level < UiMgr.Self.PlayerProperty[Data.self.curPlayerI].RoleMaxlevel)
        {
            strong_tipTF.gameObject.SetActive(true);
            return;
        }

        for (int i = 0; i < Data.self._savePlayers[Data.self.curPlayerI].saveWeapons.Length; ++i)
        {
            // Weapon 0 is skipped; a weapon counts only if owned with level 1 to 4. A weapon at
            // level 5 or with level 0 shows no tip.
            if (i != 0 && Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].weaponLevel > 0 && Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].isHave && Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].weaponLevel < 5)
            {
                strong_tipTF.gameObject.SetActive(true);
                return;
            }
        }

        for (int i = 0; i < Data.self.savePetLevels.Length; ++i)
        {
            // A pet counts only if owned (level above zero) and below the maxLevel in upPetCost at
            // the same index.
            if (Data.self.savePetLevels[i] > 0 && Data.self.savePetLevels[i] < UiMgr.Self.upPetCost[i].maxLevel)
            {
                strong_tipTF.gameObject.SetActive(true);
                return;
            }
        }
    }

    private void OpenStrongPanel(GameObject _listener, object _args, params object[] _params)
    {
        PageLog pageLog = new PageLog();
        pageLog.type = 2;
        pageLog.OriPage = "选关界面";
        pageLog.GoalPage = "变强界面";
        pageLog.remark = UiMgr.Self.uId;
        Logment.self.setPageGoto(pageLog);
        UiMgr.Self.strongPanel.gameObject.SetActive(true);
    }
}
