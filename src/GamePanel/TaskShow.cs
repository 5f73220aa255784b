/*
 * Awards up to three stars at the end of a level. OnEnable hides every marker and zeroes the
 * count, and FinishCheck then scores win, no revive and combo goal, showing one marker per
 * condition met.
 */
using System;
using UnityEngine;

/// <summary>
/// 关卡星级任务：完成章节目标、不复活、连击达标各得一星
/// </summary>
public class TaskShow : MonoBehaviour
{
    public int comboGoal = 20;
    public Transform[] finishTFs;   //三个任务的完成标记
    [NonSerialized]
    public int starNum;

    void OnEnable()
    {
        starNum = 0;
        for (int i = 0; i < finishTFs.Length; i++)
        {
            finishTFs[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 结束检查，失败时没有星
    /// </summary>
    public void FinishCheck(bool isWin)
    {
        // Both later conditions require a win, so a loss always gives 0. For example, a win with
        // no revives and a max combo of 15 against a goal of 20 gives true, true, false, which is
        // 2 stars.
        bool[] isFinish = new bool[] { isWin, isWin && Data.self.curReviveNum == 0, isWin && Data.self.curMaxComboNum >= comboGoal };
        starNum = 0;
        for (int i = 0; i < isFinish.Length; i++)
        {
            if (isFinish[i])
            {
                starNum++;
            }
            // finishTFs must hold at least three entries in the same order as isFinish.
            finishTFs[i].gameObject.SetActive(isFinish[i]);
        }
    }
}
