/*
 * Wires the fight and close buttons in Awake. Each enable pushes a back action onto UiMgr's
 * PanelAction list, and each disable pops the last entry. OpenBossPanel stores the chosen chapter
 * before showing the panel, so Fight enters that chapter.
 */
using UnityEngine;

/// <summary>
/// boss章节面板：选中boss章节时打开，挑战消耗体力进入
/// </summary>
public class BossChapter : MonoBehaviour
{
    public GameObject fight, close;

    void Awake()
    {
        EventTriggerListener.Get(fight).SetEventHandle(EnumTouchEventType.OnClick, Fight);
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(() => Back(gameObject, null));
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            // Removes the last entry, which is taken to be the back action this panel pushed in
            // OnEnable.
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    public void OpenBossPanel(int chapterI)
    {
        // The chapter index is stored before the panel is shown, because Fight relies on this
        // selected level.
        UiMgr.Self.CapterPanelTF.capterTF.selectLevel = chapterI;
        gameObject.SetActive(true);
    }

    void Fight(GameObject _listener, object _args, params object[] _params)
    {
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[0]);
        UiMgr.Self.CapterPanelTF.capterTF.CapterInWithStrength(0, 1);
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
        gameObject.SetActive(false);
    }
}
