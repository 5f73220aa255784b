/*
 * Static helpers shared across the game: cached frame timing, collider-adjusted distances,
 * Transform axis setters, delayed-callback coroutines, profiling loops, degree/radian conversion
 * and gizmo drawing of waypoint paths. The timing fields are plain statics written each frame by
 * ToolUpdate. Anything reading them, including the unscaled delay in StartDelay, relies on that
 * component being active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// 工具类
/// </summary>
public static class Tool
{
    /// <summary>
    /// This is the degrees-to-radians factor.
    /// </summary>
    static float angleToRadianConstant = Mathf.Deg2Rad;
    #region 转职扩展方法
    /// <summary>
    /// These are copies of UnityEngine.Time values refreshed by ToolUpdate.Update, and they hold
    /// zero until its first Update.
    /// </summary>
    public static float deltaTime, unscaledDeltaTime, frameCount, time, unscaledTime, timeScale;
    #endregion

    #region 计算距离减去碰撞体
    /// <summary>
    /// 获取去掉碰撞体的距离
    /// </summary>
    /// <returns></returns>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius, float selfBodyRadius)
    {
        // Gives the surface-to-surface gap: centre distance minus both radii. For example, centres
        // 5 apart with radii 1 and 0.5 give 3.5, and overlapping bodies give a negative result.
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius;
    }
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius)
    {
        return Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }
    #endregion

    #region Transform扩展方法
    public static void SetPositionX(this Transform t, float newX)
    {
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }

    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }

    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }

    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }

    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }

    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    }
    #endregion

    #region MonoBehaviour扩展方法
    /// <summary>
    /// 设置协程延迟回调
    /// </summary>
    public static Coroutine SetCoroutine(this MonoBehaviour m, Action action, float delayTime = 0, bool isIgnoreTimeScale = false)
    {
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }
    /// <summary>
    /// 设置协程
    /// </summary>
    public static Coroutine SetCoroutine(this MonoBehaviour m, System.Collections.IEnumerator iEnumerator)
    {
        return m.StartCoroutine(iEnumerator);
    }

    /// <summary>
    /// Unscaled waiting polls Tool.unscaledTime every frame until the deadline, so it keeps
    /// counting during a pause; with zero delay, the action runs before SetCoroutine returns.
    /// Scaled waiting uses WaitForSeconds, or a single frame when delayTime is zero or negative.
    /// The action then runs once and is skipped if null.
    /// </summary>
    static IEnumerator StartDelay(Action action, float delayTime, bool isIgnoreTimeScale = false)
    {
        if (isIgnoreTimeScale)
        {
            float tempTime = unscaledTime + delayTime;
            while (unscaledTime < tempTime)
            {
                yield return null;
            }
        }
        else
        {
            if (delayTime <= 0)
            {
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(delayTime);
            }
        }
        if (action != null)
        {
            action();
        }
    }
    #endregion

    #region 检测效率的方法
    /// <summary>
    /// 执行效率检测 该方法有参数表示执行次数
    /// </summary>
    /// <param name="action">检测的方法</param>
    /// <param name="Num">测试的次数</param>
    public static void SetCheckEfficiency(Action action, int Num)
    {
        // The logged time covers all Num calls together, not a per-call average.
        float time = Time.realtimeSinceStartup;
        //调用Num次方法
        for (int i = 0; i < Num; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - time));
    }
    /// <summary>
    /// 执行效率检测 该方法只有回调方法没有执行次数 默认为100000次
    /// </summary>
    /// <param name="action">检测的方法</param>
    public static void SetCheckEfficiency(Action action)
    {
        float time = Time.realtimeSinceStartup;
        //调用100000次方法
        for (int i = 0; i < 100000; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - time));
    }
    #endregion

    /// <summary>
    /// 对int进行随机相加
    /// </summary>
    /// <param name="num">被处理的数字</param>
    /// <returns>增加幅度</returns>
    public static int GetAddRandom(int num)
    {
        // Values of 1 or less become exactly 1, and larger values gain an integer from 0 to 9; for
        // example, 5 yields 5 to 14.
        return num <= 1 ? 1 : num + UnityEngine.Random.Range(0, 10);
    }
    public static float GetAngleToRadian(float angle)
    {
        return angle * angleToRadianConstant;
    }
    public static float GetRadianToAngle(float radian)
    {
        // Dividing by the degree-to-radian factor inverts GetAngleToRadian, so pi gives 180.
        return radian / angleToRadianConstant;
    }

    #region Bezier曲线工具
    public static void SetDrawGizmosStraight(Vector3[] wayPoints)
    {
        for (int i = 0; i < wayPoints.Length - 1; i++)
        {
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
        }
    }
    public static void SetDrawGizmosCurved(Vector3[] waypoints)
    {
        // Pads the waypoints with one extra control point at each end so the curve reaches the
        // first and last real points. The front pad is waypoints[1] and the back pad repeats the
        // last waypoint, so at least two waypoints are needed.
        Vector3[] gizmoPoints = new Vector3[waypoints.Length + 2];
        waypoints.CopyTo(gizmoPoints, 1);
        gizmoPoints[0] = waypoints[1];
        gizmoPoints[gizmoPoints.Length - 1] = gizmoPoints[gizmoPoints.Length - 2];
        Vector3[] points;
        // Samples ten points per padded entry; for example, 4 waypoints give 6 padded points, 61
        // samples and 60 drawn segments.
        int SmoothAmount = gizmoPoints.Length * 10;
        points = new Vector3[SmoothAmount + 1];
        for (int i = 0; i <= SmoothAmount; i++)
        {
            float pm = (float)i / SmoothAmount;
            Vector3 currPt = GetPointOnCurve(gizmoPoints, pm);
            points[i] = currPt;
        }
        Vector3 pre = points[0];
        for (int i = 1; i < points.Length; i++)
        {
            Vector3 point = points[i];
            Gizmos.DrawLine(point, pre);
            pre = point;
        }
    }

    private static Vector3 GetPointOnCurve(Vector3[] gizmoPoints, float t)
    {
        // This is a Catmull-Rom evaluation: t from 0 to 1 spans Length-3 segments, each using four
        // consecutive control points. The segment index is clamped to the last one, so t = 1 gives
        // local time 1 there instead of reading past the array. With 3 segments, t = 0.5 gives
        // segment 1 at local time 0.5.
        int numSections = gizmoPoints.Length - 3;
        int currPt = Mathf.FloorToInt(t * (float)numSections);
        int u = numSections - 1;
        if (u > currPt) u = currPt;
        float currTime = t * (float)numSections - u;
        Vector3 point0 = gizmoPoints[u];
        Vector3 point1 = gizmoPoints[u + 1];
        Vector3 point2 = gizmoPoints[u + 2];
        Vector3 point3 = gizmoPoints[u + 3];
        return 0.5f * ((-point0 + 3f * point1 - 3f * point2 + point3) * (currTime * currTime * currTime) + (2f * point0 - 5f * point1 + 4 * point2 - point3) * (currTime * currTime) + (-point0 + point2) * currTime + 2f * point1);
    }
    #endregion
}
