/*
 * On every enable, tweens this transform linearly from its wake-time local position and scale to
 * GoalV3 and GoalScale over Time, ignoring timeScale when isUnscaled is set; disabling kills the
 * tweens and restores the start pose.
 */
using UnityEngine;
using DG.Tweening;

public class DoLocalScaleMove : MonoBehaviour {
    Transform ThisTF;
    Vector3 InitV3, InitScale;
    public Vector3 GoalV3, GoalScale;
    public float Time =1f;
    public bool isUnscaled = false;
    void Awake()
    {
        ThisTF = GetComponent<Transform>();
        InitV3 = ThisTF.localPosition;
        InitScale = ThisTF.localScale;
    }
    void OnEnable()
    {
        ThisTF.DOLocalMove(GoalV3, Time).SetEase(Ease.Linear).SetUpdate(isUnscaled);
        ThisTF.DOScale(GoalScale, Time).SetEase(Ease.Linear).SetUpdate(isUnscaled);
    }
    void OnDisable()
    {
        ThisTF.DOKill();
        ThisTF.localPosition = InitV3;
        ThisTF.localScale = InitScale;
    }
}
