/*
 * Plays a skill's steps in time with the parent Biont's current animation state. Each frame, at
 * most one new step is shown, once normalized time reaches its StartWithAnim. Steps start strictly
 * in array order, and started auto-hide steps are hidden at their HideWithAnim. The object
 * disables itself at normalized time 1, but once the last step has started it also waits for every
 * step object to be hidden. OnEnable resets progress, and OnDisable hides all step objects.
 */
using UnityEngine;

public class UISkill : MonoBehaviour
{
    protected Biont biont;
    public SkillStep[] SkillSteps;
    public AnimationCurve SkillAnimSpeed;
    /// <summary>
    /// The most recently started step, or null before the first one starts. HideSelf compares it
    /// with the last array element.
    /// </summary>
    private SkillStep CurSkillStep;
    private int CurSkillStepI;
    public bool CanShowEffects;

    [System.Serializable]
    public class SkillStep
    {
        [Range(0f, 1f)]
        public float StartWithAnim;
        [Range(0f, 1f)]
        public float HideWithAnim;
        public bool isAutoHide;
        public Transform skillStepTF;
    }

    private bool isAllSonHide;

    void Awake()
    {
        this.biont = this.GetComponentInParent<Biont>();
    }

    void OnEnable()
    {
		// Resets progress so a reused object replays from the first step.
		CurSkillStep = null;
		CurSkillStepI = 0;
    }

    void Update()
    {
        SetCheckAnimState();
        HideSelf();
    }

    private void SetCheckAnimState()
    {
        for (int i = 0; i < CurSkillStepI; i++)
        {
            // A started step auto-hides at its own HideWithAnim, also after a later step started
            // before that time. A step whose hide time came before the next start was hidden while
            // it was the current one, and is left alone, since a later step may show that object.
            if (SkillSteps[i].isAutoHide && biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[i].HideWithAnim
                && (i == CurSkillStepI - 1 || SkillSteps[i].HideWithAnim > SkillSteps[i + 1].StartWithAnim))
            {
                SkillSteps[i].skillStepTF.gameObject.SetActive(false);
            }
        }
        // Only one step can start per frame. Two steps with the same start time therefore start on
        // consecutive frames.
        if (CurSkillStepI < SkillSteps.Length && biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim)
        {
            CurSkillStep = SkillSteps[CurSkillStepI];
            CurSkillStep.skillStepTF.gameObject.SetActive(true);
            CurSkillStepI++;
        }
    }

    private void HideSelf()
    {
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            // isAllSonHide becomes true only when the loop passes every step without finding an
            // active one.
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf)
            {
                isAllSonHide = false;
                break;
            }

            isAllSonHide = true;
        }

        // A reference comparison: after the final step has started, the object waits for the
        // animation to end and for all step objects to be hidden.
        if (CurSkillStep == SkillSteps[SkillSteps.Length - 1])
        {
            if (isAllSonHide && biont.curAnimatorStateInfo.normalizedTime >= 1)
            {
                gameObject.SetActive(false);
            }
        }
        else if (biont.curAnimatorStateInfo.normalizedTime >= 1)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Hides every step object so that the next enable begins with all of them off.
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }
    }
}
