/*
 * Tweens the attached RectTransform's anchored position to GoalV3 each time it is enabled,
 * optionally looping and ignoring timeScale. On disable it kills the tween and snaps back to the
 * position captured in Awake, so every enable replays from the same start.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 脚本挂载在Text对象上
/// </summary>
public class DoMoveRect : MonoBehaviour
{
    RectTransform ThisTF;
    Vector3 InitV3;
    public float Time = 1;

    public Vector3 GoalV3;    //目标点结束位置

    public bool IsLoop;
    public LoopType loopType;
    public Ease easeType;       //动画过度方式

    public bool isUnscaled; //忽视TimeScale为0带来的影响

    private void Awake()
    {
        ThisTF = transform.GetComponent<RectTransform>();
        InitV3 = ThisTF.anchoredPosition3D;
    }
    private void OnEnable()
    {
        Tweener tweener = ThisTF.DOAnchorPos3D(GoalV3, Time).SetEase(easeType);
        if (IsLoop)
            tweener.SetLoops(-1, loopType);
        if (isUnscaled)
            tweener.SetUpdate(true);
    }

    private void OnDisable()
    {
        ThisTF.DOKill();
        ThisTF.anchoredPosition3D = InitV3;
    }
}
