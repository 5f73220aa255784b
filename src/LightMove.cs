/*
 * Loops LightTF forever around a rectangle built by mirroring OriPos, taking IntervalTime seconds
 * per lap, and restarts from the first corner each time the object is enabled.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class LightMove : MonoBehaviour
{
    [NonSerialized]
    public Vector3 OriPos;
    public Transform LightTF;
    private UnityEngine.Vector3[] PathPos = new UnityEngine.Vector3[5];

    private Tweener tweener;

    public float IntervalTime;

    void OnEnable()
    {
        // OriPos is not serialized, so code must set it before enabling. With OriPos (100, 50, 0)
        // the path runs (100,50), (-100,50), (-100,-50), (100,-50) and back to (100,50).
        GetPos();
        // Killing existing tweens first keeps repeated enables from stacking loops on one
        // transform.
        LightTF.DOKill();
        LightTF.localPosition = PathPos[0];
        LightTF.gameObject.SetActive(true);
        LightTF.DOLocalPath(PathPos, IntervalTime, PathType.Linear).SetLoops(-1, LoopType.Restart);
    }

    void GetPos()
    {
        PathPos[0] = OriPos;

        PathPos[1] = OriPos;
        PathPos[1].x = -OriPos.x;

        PathPos[2] = -OriPos;
        PathPos[2].z = OriPos.z;

        PathPos[3] = OriPos;
        PathPos[3].y = -OriPos.y;

        PathPos[4] = OriPos;
    }

    public void ShowLight()
    {
        this.gameObject.SetActive(true);
    }
}
