/*
 * Counts pause requests. Each SetPause(true) adds one and sets timeScale to 0, and each
 * SetPause(false) removes one; only the last release restores the stored normal scale, and extra
 * releases at zero are ignored. SetNormalTimeScale takes effect only when unpaused, otherwise
 * waiting for the final release. SetTimeNormal clears every pause and resets the scale to 1.
 */
using UnityEngine;

/// <summary>
/// 暂时停止游戏的类
/// </summary>
 public static class TimeScale
{
    private static int pauseNum = 0;
    private static float normalTimeScale= 1;
    /// <summary>
    /// 设置当前游戏是否暂停
    /// </summary>
    public static void SetPause(bool isPause)
    {
        if (isPause)
        {
            pauseNum++;
            Time.timeScale = 0;
        }
        else
        {
            if (pauseNum > 0)
            {
                pauseNum--;
                if (pauseNum == 0)
                    Time.timeScale = normalTimeScale;
            }
        }
    }
    public static void SetNormalTimeScale(float timeScale)
    {
        normalTimeScale = timeScale;
        if(pauseNum==0)
            Time.timeScale = timeScale;
    }

    /// <summary>
    /// 判断当前游戏是否暂停
    /// </summary>
    public static bool GetCurIsPause()
    {
        return pauseNum == 0 ? false : true;
    }

    /// <summary>
    /// 恢复正常的时间流速
    /// </summary>
    public static void SetTimeNormal()
    {
        pauseNum = 0;
        SetNormalTimeScale(1);
    }
}
