using System;
using DG.Tweening;
using UnityEngine;

public class LightMove : MonoBehaviour
{
    [NonSerialized]
    public Vector3 OriPos;
    public Transform LightTF;
    /// <summary>
    /// Five points: the path starts and ends at OriPos and visits its mirror images in x, in x and
    /// y, and in y.
    /// </summary>
    private UnityEngine.Vector3[] ThreePos = new UnityEngine.Vector3[5];

    private Tweener tweener;

    public float IntervalTime;

    void OnEnable()
    {
        GetPos();
        LightTF.DOKill();
        LightTF.localPosition = ThreePos[0];
        LightTF.gameObject.SetActive(true);
        // Loops forever, one full lap every IntervalTime seconds. OriPos must be set before the
        // object is enabled.
        LightTF.DOLocalPath(ThreePos, IntervalTime, PathType.Linear).SetLoops(-1, LoopType.Restart);
    }

    void GetPos()
    {
        ThreePos[0] = OriPos;

        ThreePos[1] = OriPos;
        ThreePos[1].x = -OriPos.x;

        ThreePos[2] = -OriPos;
        ThreePos[2].z = OriPos.z;

        ThreePos[3] = OriPos;
        ThreePos[3].y = -OriPos.y;

        ThreePos[4] = OriPos;
    }

    public void ShowLight()
    {
        this.gameObject.SetActive(true);
    }
}
