/*
 * Adds speedV3 times Tool.deltaTime to the local Euler angles each frame.
 */
using UnityEngine;

/// <summary>
/// 启用时按speedV3（度/秒）旋转物体，禁用即停下
/// </summary>
public class DoRotate : MonoBehaviour
{
    public Vector3 speedV3 = new Vector3(0, 0, -180);

    void Update()
    {
        transform.localEulerAngles += speedV3 * Tool.deltaTime;
    }
}
