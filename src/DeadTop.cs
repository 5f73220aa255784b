/*
 * Runs the death screen: enabling it pauses time, stops background audio, pushes the dead UI
 * position, plays the death clip and picks a panel. Players above level 0 see the dead panel, but
 * when saveIsFirstDead is set a random gift offer may replace it. Level 0 gets the dead panel plus
 * a one-time resurgence tutorial. Disabling undoes the pause and UI position and hides both
 * panels.
 */
using UnityEngine;

public class DeadTop : MonoBehaviour
{
    public DeadPanel deadPanel;
    public DeadGift deadGift;
    /// <summary>
    /// Counts gift offers shown by this instance; ShowDeadGift compares it against the cap in the
    /// first deadGift row.
    /// </summary>
    int time;

    public AudioClip DeadAudioClip;
    void OnEnable()
    {
        TimeScale.SetPause(true);
        Data.self.bgAS.Stop();
        UiMgr.Self.UiPos.Add(LogUiPos.dead);
        Data.self.SetPlaySpeakAC(DeadAudioClip);

        if (Data.self._savePlayers[Data.self.curPlayerI].level > 0)
        {
            if (!Data.self.saveIsFirstDead)
            {
                deadPanel.gameObject.SetActive(true);
                if (Data.self._savePlayers[Data.self.curPlayerI].level < UiMgr.Self.PlayerProperty[Data.self.curPlayerI].RoleMaxlevel && Player.self != null && Player.self.isStartOwn)
                    UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Dead);

            }
            else if (!ShowDeadGift())
            {
                deadPanel.gameObject.SetActive(true);
            }
        }
        else
        {
            deadPanel.gameObject.SetActive(true);
            if (!Data.self.saveIsTeachResurgence)
                UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Resurgence);
        }
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        if(UiMgr.Self.UiPos.Count >= 1)
            UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
        deadPanel.gameObject.SetActive(false);
        deadGift.gameObject.SetActive(false);
    }



    bool ShowDeadGift()
    {
        if (Data.self.savePayNum > 0 || Data.self.saveYiMao
            || AldeniaManager.self.deadGift.Count <= 0 || time >= AldeniaManager.self.deadGift[0].three)
            return false;

        // Unity's integer Range excludes 100, so temI is 1 to 99; with one = 30 the gift shows for
        // 30 of the 99 draws.
        int temI = Random.Range(1, 100);
        if (temI > AldeniaManager.self.deadGift[0].one)
            return false;
        time++;
        deadGift.gameObject.SetActive(true);
        return true;
    }
}
