/*
 * Plays a there-and-back hop in local space. Move snaps to the origin, eases to endV3 in half of
 * Time, runs the SetAction callback on arrival, then returns in the other half. Both legs ignore
 * Time.timeScale, and disabling kills the tweens and resets to the origin.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class BackForthMove : MonoBehaviour
{
    public float Time = 1f;
    public Vector3 endV3;
    Tweener tweener;
    System.Action action;
    public void SetAction(System.Action action)
    {
        this.action = action;
    }
    public void Move()
    {
        transform.localPosition = Vector3.zero;
        if (tweener != null)
        {
            tweener.Kill();
        }
        tweener = transform.DOLocalMove(endV3, Time / 2).SetEase(Ease.InOutQuad).SetUpdate(true).OnComplete(() =>
        {
            if (action != null)
            {
                action();
            }
            transform.DOLocalMove(Vector3.zero, Time / 2).SetUpdate(true);
        });
    }

    void OnDisable()
    {
        transform.DOKill();
        transform.localPosition = Vector3.zero;
    }
}
