/*
 * Moves the object each frame by speedV3 times Tool.deltaTime along its local axes.
 */
using UnityEngine;

/// <summary>
/// 启用时按speedV3（本地坐标，每秒）移动物体，禁用即停下
/// </summary>
public class DoMove : MonoBehaviour
{
    public Vector3 speedV3;

    void Update()
    {
        transform.Translate(speedV3 * Tool.deltaTime);
    }
}
