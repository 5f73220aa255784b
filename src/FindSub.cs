using UnityEngine;

/// <summary>
/// 查找子物体对象 挂载在父物体上
/// </summary>
public class FindSub : MonoBehaviour
{
    /// <summary>
    /// These hold references assigned in the inspector, and no lookup happens here.
    /// </summary>
    public Transform[] subTFs;
    public Transform BlackSkin;
}
