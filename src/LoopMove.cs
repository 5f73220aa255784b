/*
 * Translates the parent Biont's transform, or this object's own transform when there is no Biont
 * above, through a list of constant-velocity stages timed against Tool.time. Each stage moves by
 * speedV3 per second in local space until its end time. A negative duration makes that stage last
 * forever. After the last stage, the list repeats loopNum more times, or forever when loopNum is
 * negative, and then the object can hide itself.
 */
using System;
using UnityEngine;

public class LoopMove : MonoBehaviour
{
    [NonSerialized]
    public Biont parentBiont;
    private Transform parentTF;

    public MoveStage[] moveStages;
    int curMoveStageI;

    public int loopNum;
    int curLoopNum;
    float curDurationTime;

    public bool isAutoHide;

    bool isEndLessMove;

    [Serializable]
    public class MoveStage
    {
        public Vector3 speedV3;
        public float duration;
    }

    #region 初始化

    private void Awake()
    {
        parentBiont = GetComponentInParent<Biont>();
        if (parentBiont == null)
        {
            parentTF = transform;
        }else
        {
            parentTF = parentBiont.transform;
        }
    }

    private void OnEnable()
    {
        curMoveStageI = 0;
        if (curMoveStageI < moveStages.Length)
        {
            curDurationTime = Tool.time + moveStages[curMoveStageI].duration;
            // A negative duration pins movement to this stage, and Update never advances past it.
            isEndLessMove = moveStages[curMoveStageI].duration < 0;
        }

        curLoopNum = 0;
    }

    #endregion

    void Update()
    {
        if (isEndLessMove)
        {
            parentTF.Translate(moveStages[curMoveStageI].speedV3 * Tool.deltaTime);
        }
        else if (curMoveStageI < moveStages.Length)
        {
            if (curDurationTime > Tool.time)
            {
                parentTF.Translate(moveStages[curMoveStageI].speedV3 * Tool.deltaTime);
            }
            else
            {
                // The frame that advances a stage does not move the transform. A stage with zero
                // duration ends on its first Update without moving at all.
                curMoveStageI++;

                if (curMoveStageI < moveStages.Length)
                {
                    curDurationTime = Tool.time + moveStages[curMoveStageI].duration;
                    isEndLessMove = moveStages[curMoveStageI].duration < 0;
                }
                else if (curLoopNum < loopNum || loopNum < 0)//循环
                {
                    curMoveStageI = 0;
                    if (curMoveStageI < moveStages.Length)
                    {
                        curDurationTime = Tool.time + moveStages[curMoveStageI].duration;
                    }
                    curLoopNum++;
                }
                else if (isAutoHide)
                {
                    // Without isAutoHide the object stays active but idle, since the index now
                    // equals the stage count.
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
