/*
 * Runs a skill as a series of child step objects, timed against the owning Biont's current
 * animator state. Each frame, SetCheckAnimState starts the next step when normalizedTime reaches
 * its StartWithAnim and hides started auto-hide steps, then HideSelf deactivates the whole skill
 * once the animation has finished. Disabling hides every step object and restores isAutoMove to
 * its Awake value. CurSkillStep and CurSkillStepI are cleared on each enable, so the sequence
 * restarts, and subclasses such as SpawnSkill use biont and curFireTime.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{
    [System.Serializable]
    public class ShowEffect
    {
        public Transform targetTF;
        public Transform followTF;
        public Vector3 localOffsetV3;
    }
    
    /// <summary>
    /// 范围循环
    /// </summary>
    [System.Serializable]
    public class RangeLoopAnimClass
    {
        public bool isRangeLoop;
        [Range(0, 1)]
        public float start;
        [Range(0, 1)]
        public float end;
    }
    [System.Serializable]
    public class SkillStep
    {
        [Range(0, 1)]
        public float StartWithAnim;//动作时间达到xx秒时开启此招式
        [Range(0, 1)]
        public float HideWithAnim;//动作时间达到xx秒时关闭此招式 
        public bool isAutoHide;//新招式出来后自动关闭上一个招式



        public Transform skillStepTF;
        public RangeLoopAnimClass _rangeLoopAnim;
    }






    protected Biont biont;//放技能的主人是谁
    public ShowEffect[] showEffects;
    public float SkillCd;//技能冷却
    public int CostMp;
    public int CostMpUpWithLevel;
    [System.NonSerialized]
    public float FireTime;//释放时间
    public SkillStep[] SkillSteps;//按照时间顺序播放
    protected float curFireTime;//当前播放时间

    [System.NonSerialized]
    public float moveSpeed;
    public bool isAutoMove;
    private bool oriAutoMoveValue;

    public AnimationCurve SkillAnimSpeed;

    public bool isStopByFrozen;


    /// <summary>
    /// 当前招式
    /// </summary>
    private SkillStep CurSkillStep;
    /// <summary>
    /// Count of steps started since enable, which is also the index of the next step to start.
    /// </summary>
    private int CurSkillStepI;
    void Awake()
    {
        biont = GetComponentInParent<Biont>();
        oriAutoMoveValue = isAutoMove;
    }
    void OnEnable()
    {
        CurSkillStep = null;
        CurSkillStepI = 0;
    }

    void Update()
    {
        SetCheckAnimState();
        HideSelf();
    }

    void SetCheckAnimState()
    {
        // When isStopByFrozen is set, a frozen owner ends the skill before any step changes.
        if (isStopByFrozen && biont.curDebuffType == DeBuff.Forzen) { gameObject.SetActive(false); return; }
        //根据时间开启与关闭招式
        for (int i = 0; i < CurSkillStepI; i++)
        {
            // A started step auto-hides at its own HideWithAnim, also after a later step started
            // before that time. A step whose hide time came before the next start was hidden while
            // it was the current one, and is left alone, since a later step may show that object.
            if (SkillSteps[i].isAutoHide && biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[i].HideWithAnim
                && (i == CurSkillStepI - 1 || SkillSteps[i].HideWithAnim > SkillSteps[i + 1].StartWithAnim))
            {
                // The i == CurSkillStepI - 1 test is checked first, so SkillSteps[i + 1] is only
                // read for a step that has already started.
                SkillSteps[i].skillStepTF.gameObject.SetActive(false);
            }
        }
        // At most one step starts per frame, so if two start times have passed, the second starts
        // on the next Update.
        if (CurSkillStepI < SkillSteps.Length)
        {
            if (biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim)
            {
                CurSkillStep = SkillSteps[CurSkillStepI];
                CurSkillStep.skillStepTF.gameObject.SetActive(true);
                CurSkillStepI++;
            }
        }
    }
    /// <summary>
    /// Moves each effect to its followTF's world position, then adds localOffsetV3 in parent-local
    /// space. Entries without a followTF stay where they are.
    /// </summary>
    public void SetEffectsFollow()
    {
        for (int i = 0; i < showEffects.Length; i++)
        {
            if (showEffects[i].followTF != null)
            {
                showEffects[i].targetTF.position = showEffects[i].followTF.position;
                showEffects[i].targetTF.localPosition += showEffects[i].localOffsetV3;
            }
        }
    }

    /// <summary>
    /// 招式是否自动移除
    /// </summary>
    bool isAllSonHide;
    /// <summary>
    /// isAllSonHide ends true only if every step object is inactive. Once the last step has
    /// started, the skill waits for that and for normalizedTime &gt;= 1; before then, reaching 1
    /// alone ends it.
    /// </summary>
    private void HideSelf()
    {

        for (int i = 0; i < SkillSteps.Length; i++)
        {
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf)
            {
                isAllSonHide = false;
                break;
            }
            else
            {
                isAllSonHide = true;
            }
        }
        if (SkillSteps.Length > 0 && CurSkillStep == SkillSteps[SkillSteps.Length - 1])
        {
            if (isAllSonHide && biont.curAnimatorStateInfo.normalizedTime >= 1f)
                gameObject.SetActive(false);
        }
        else
        {
            if (biont.curAnimatorStateInfo.normalizedTime >= 1f) gameObject.SetActive(false);
        }
    }
    void OnDisable()
    {

        for (int i = 0; i < SkillSteps.Length; i++)
        {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }
        isAutoMove = oriAutoMoveValue;
    }
}
