/*
 * Mirrors UnityEngine.Time into Tool's static fields once per frame, and an active instance is
 * needed for Tool's cached timing to advance.
 */
using UnityEngine;

/// <summary>
/// 工具类的Update
/// </summary>
public class ToolUpdate : MonoBehaviour
{
    private void Update()
    {
        Tool.deltaTime = Time.deltaTime;
        Tool.unscaledDeltaTime = Time.unscaledDeltaTime;
        Tool.frameCount = Time.frameCount;
        Tool.time = Time.time;
        Tool.unscaledTime = Time.unscaledTime;
        Tool.timeScale = Time.timeScale;
    }
}
