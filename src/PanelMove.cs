/*
 * Slides each travelTF element to its matching endV3 entry when enabled, and through hideThisTF
 * back to its initV3 entry before deactivating the panel. The three arrays are indexed together,
 * so initV3 and endV3 need at least as many entries as travelTF.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 界面物体逐渐移动到指定位置
/// </summary>
public class PanelMove : MonoBehaviour
{
    public RectTransform[] travelTF;
    public Vector3[] initV3;
    public Vector3[] endV3;
    public float moveSpeed=0.7f;

    void Start()
    {
        
    }
    private void Awake()
    {
    }
    private void OnEnable()
    {
        for (int i = 0; i < travelTF.Length; i++)
        {
            travelTF[i].DOAnchorPos3D(endV3[i], moveSpeed).SetEase(Ease.InCubic);
        }
    }
    private void OnDisable()
    {

    }
    /// <summary>
    /// 隐藏本TF，全部移回初始位置后隐藏本面板
    /// </summary>
    public void hideThisTF()
    {
        
        for (int i = 0; i < travelTF.Length; i++)
        {
            // Only the last element's tween carries the callback that hides the panel. The hide
            // tweens run unscaled, so they still complete while the game is paused.
            if (i == travelTF.Length - 1)
            {
                travelTF[i].DOAnchorPos3D(initV3[i], moveSpeed).SetEase(Ease.InCubic).SetUpdate(true).OnComplete(() => {
                    gameObject.SetActive(false);
                });
            }
            else
            {
                 travelTF[i].DOAnchorPos3D(initV3[i], moveSpeed).SetEase(Ease.InCubic).SetUpdate(true);
            }
        }
    }
    void Update()
    {

    }
}
