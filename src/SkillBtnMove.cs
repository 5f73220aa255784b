/*
 * Slides SkillRTF to EndPos on ShowThisTF and back to InitPos on hideThisTF. Both moves take
 * moveSpeed seconds with a cubic ease-in on scaled time.
 */
using UnityEngine;
using DG.Tweening;
public class SkillBtnMove : MonoBehaviour
{
    public RectTransform SkillRTF;
    public Vector3 InitPos, EndPos;
    public float moveSpeed = 0.7f;

    void Start()
    {

    }
    private void OnEnable()
    {
    }
    void Update()
    {

    }

    /// <summary>
    /// 显示本TF
    /// </summary>
    public void ShowThisTF()
    {
        SkillRTF.DOAnchorPos3D(EndPos, moveSpeed).SetEase(Ease.InCubic);
    }
    /// <summary>
    /// 隐藏本TF
    /// </summary>
    public void hideThisTF()
    {
            SkillRTF.DOAnchorPos3D(InitPos, moveSpeed).SetEase(Ease.InCubic);
    }
}
