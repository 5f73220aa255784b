/*
 * Moves the parent Biont's myTF through a timed list of DOTween local moves and cuts a move short
 * when the Biont hits a wall. Update runs the wall check first, then SetCheckMove, which starts
 * the next move once its countdown reaches zero. getMoveDistance records the z offset of each move
 * so the wall check knows whether the move is horizontal. OnEnable rewinds the list, and OnDisable
 * kills the running tween and clears that distance.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class CtrSkillMove : MonoBehaviour
{
    private Transform thisTF;
    Rigidbody playerRigidbody;

    public Move[] Moves;
    private Tweener moveTweener;
    private Vector3 lastConfirmLocalV3;
    private int curMoveI;
    private float curMoveInterval;
    protected Biont biont;
    private float horizontalMoveDistance; //水平方向的距离

    [Serializable]
    public class Move
    {
        public Vector3 MoveDistanceV3;
        public float duration;
        public bool isLoopYoyo;

        public float nextInterval;
    }

    #region 初始化

    private void Awake()
    {
        thisTF = transform;
        biont = GetComponentInParent<Biont>();
        playerRigidbody = biont.GetComponent<Rigidbody>();
    }

    private void OnEnable()
    {
        curMoveI = 0;
        curMoveInterval = 0;
    }

    #endregion

    private void SetCheckMove()
    {
        curMoveInterval -= Tool.deltaTime;
        if (curMoveInterval <= 0 && curMoveI < Moves.Length)
        {
            // A move after a yoyo move keeps the earlier base, so its offset is measured from
            // where the yoyo started, not from its current swing point.
            if (curMoveI == 0 || !Moves[curMoveI - 1].isLoopYoyo)
            {
                lastConfirmLocalV3 = biont.myTF.localPosition;
            }

            moveTweener.Kill(false);
            moveTweener = biont.myTF.DOLocalMove(lastConfirmLocalV3 + getMoveDistance(), Moves[curMoveI].duration);
            if (Moves[curMoveI].isLoopYoyo)
            {
                moveTweener.SetLoops(-1, LoopType.Yoyo);
            }

            curMoveInterval = Moves[curMoveI].nextInterval;
            curMoveI++;
        }
    }

    /// <summary>
    /// 撞墙阻止移动
    /// </summary>
    private void setCheckCanMove()
    {
        // Only moves with a non-zero z offset are stopped. IsActive turns false after the kill, so
        // the tween is killed once, not every frame.
        if (biont.isCollideWall && horizontalMoveDistance > 0 && moveTweener.IsActive())
        {
            moveTweener.Kill(false);
        }
    }

    private Vector3 getMoveDistance()
    {
        Vector3 moveDistanceV3 = Moves[curMoveI].MoveDistanceV3;
        // Any non-zero world rotation mirrors z, e.g. (0, 0, 2) becomes (0, 0, -2). The horizontal
        // distance is taken as the absolute value, so it is 2 either way.
        if (biont.myTF.eulerAngles != Vector3.zero)
        {
            moveDistanceV3 = new Vector3(moveDistanceV3.x, moveDistanceV3.y, -moveDistanceV3.z);
        }
        horizontalMoveDistance = Mathf.Abs(moveDistanceV3.z);
        return moveDistanceV3;
    }

    private void OnDisable()
    {
        moveTweener.Kill(false);
        horizontalMoveDistance = 0;
    }

    private void Update()
    {
        setCheckCanMove();

        SetCheckMove();
    }
}
