/*
 * Tweens the scale between the starting scale and GoalScale while enabled. On disable it kills the
 * tween and restores the starting scale, so the scale does not drift between enables.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 启用时在初始缩放和GoalScale之间来回缩放，禁用时恢复初始缩放
/// </summary>
public class DoScale : MonoBehaviour
{
    Transform ThisTF;
    Vector3 InitScale;
    public Vector3 GoalScale = new Vector3(1.2f, 1.2f, 1.2f);
    public float Time = 0.5f;
    public bool isUnscaled;     //暂停时也缩放（教学手指）

    void Awake()
    {
        ThisTF = transform;
        InitScale = ThisTF.localScale;
    }

    void OnEnable()
    {
        // SetLoops(-1, Yoyo) repeats forever, going out and back. SetUpdate(isUnscaled) lets the
        // tween run on unscaled time when the game's time scale is 0.
        ThisTF.DOScale(GoalScale, Time).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetUpdate(isUnscaled);
    }

    void OnDisable()
    {
        // Kills every tween on this transform before resetting the scale, so no tween overwrites
        // the restored value.
        ThisTF.DOKill();
        ThisTF.localScale = InitScale;
    }
}
