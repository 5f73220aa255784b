/*
 * Drives a bullet through a list of timed steps, each tweening its local position by an offset and
 * its scale toward a goal with DOTween, then steers it back to its owner. Update calls setMove
 * each frame. When the step timer runs out, the next step starts. After the last step,
 * isCanDestroy lets findTargetPlayer move the bullet toward the owner's bodyCenterV3 and schedule
 * its destruction once it is within one unit on z. The bullet is destroyed when its owner is dead.
 */
using DG.Tweening;
using KV;
using System;
using UnityEngine;

public class BulletMove : MonoBehaviour
{
    public BulletStep[] BulletSteps;

    private Tweener moveTweener;
    private Tweener scalTweener;

    private BulletMove.BulletStep CurSkillStep;
    private int CurSkillStepI;
    private float curBulletSetTm;
    private Vector3 lastConfirmLocalV3;

    public float moveSpeed;
    public float destroyTm;

    [NonSerialized]
    public Biont ownerBiont;
    private bool isCanDestroy;

    #region 初始化

    private void Start()
    {
    }

    private void OnEnable()
    {
        curBulletSetTm = 0;
        CurSkillStepI = 0;
        isCanDestroy = false;
    }

    #endregion

    private void Update()
    {
        setMove();
    }

    private void setMove()
    {
        if (ownerBiont.isDead)
        {
            Destroy(gameObject);
        }
        curBulletSetTm -= Tool.deltaTime;


        if (curBulletSetTm <= 0)
        {
            if (CurSkillStepI < BulletSteps.Length)
            {
                // Each step's target is measured from where the bullet stands when the step
                // begins, so a tween that is cut short shifts every later target. Killing both
                // tweens first keeps the old ones from fighting the new ones.
                lastConfirmLocalV3 = transform.localPosition;
                moveTweener.Kill(false);
                scalTweener.Kill(false);
                moveTweener = transform.DOLocalMove(lastConfirmLocalV3 + getMoveDistance(), BulletSteps[CurSkillStepI].duration);
                scalTweener = transform.DOScale(BulletSteps[CurSkillStepI].scalGoal, BulletSteps[CurSkillStepI].duration);
                // The next step waits for this step's full duration, so steps chain one after
                // another without overlap.
                curBulletSetTm = BulletSteps[CurSkillStepI].duration;
                CurSkillStepI++;
            }
            else
            {
                isCanDestroy = true;
            }
        }

        findTargetPlayer();
    }

    private void findTargetPlayer()
    {
        if (!isCanDestroy)
        {
            return;
        }
        // While the bullet stays within one unit of the owner on z, this schedules a destroy after
        // destroyTm on every frame it passes the check.
        if (Mathf.Abs(transform.position.z - ownerBiont.bodyCenterV3.z) < 1)
        {
            this.SetCoroutine(() =>
            {
                Destroy(gameObject);
            }, destroyTm);
        }
        transform.position = Vector3.MoveTowards(transform.position, ownerBiont.bodyCenterV3, moveSpeed * Tool.deltaTime);
    }

    private Vector3 getMoveDistance()
    {
        Vector3 moveDistanceV3 = BulletSteps[CurSkillStepI].moveDistance;
        // Any non-zero world rotation of the owner mirrors the z offset while x and y are kept,
        // e.g. (0, 1, 3) becomes (0, 1, -3).
        if (ownerBiont.myTF.eulerAngles != Vector3.zero)
        {
            moveDistanceV3 = new Vector3(moveDistanceV3.x, moveDistanceV3.y, -moveDistanceV3.z);
        }
        return moveDistanceV3;
    }

    private void OnDisable()
    {
        curBulletSetTm = 0;
    }

    [Serializable]
    public class BulletStep
    {
        public Vector3 moveDistance;
        public Vector3 scalGoal;
        public float duration;
    }
}
