/*
 * On enable, moves this RectTransform's anchoredPosition3D and scale linearly to GoalV3 and
 * GoalScale over Time in scaled time; on disable, kills the tweens and restores the values
 * captured in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class DoScaleMove : MonoBehaviour {
    RectTransform ThisTF;
    Vector3 InitV3, InitScale;
    public Vector3 GoalV3, GoalScale;
    public float Time =1f;

    void Awake()
    {
        ThisTF = GetComponent<RectTransform>();
        InitV3 = ThisTF.anchoredPosition3D;
        InitScale = ThisTF.localScale;
    }
    void OnEnable()
    {
        ThisTF.DOAnchorPos3D(GoalV3, Time).SetEase(Ease.Linear);
        ThisTF.DOScale(GoalScale, Time).SetEase(Ease.Linear);
    }
    void OnDisable()
    {
        ThisTF.DOKill();
        ThisTF.anchoredPosition3D = InitV3;
        ThisTF.localScale = InitScale;
    }
}
