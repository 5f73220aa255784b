using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TeachPanel : MonoBehaviour
{
	#region 内部变量

	/// <summary>
	/// Each move lifts one UI element out of its own parent into this panel and later puts it back
	/// at the same sibling slot.
	/// </summary>
	[Serializable]
	public class TeachMove
	{
		public Transform TeachTF;//教学物体
		/// <summary>
		/// Null means the element goes back to sibling index 0 of its original parent.
		/// </summary>
		public Transform OriginalTopTF;//原始位置的上一个同级物体
		public Transform OriginalParentTF;//原始物体的家长
		/// <summary>
		/// Null means sibling index 0 under this panel, which draws it beneath everything else the
		/// panel holds.
		/// </summary>
		public Transform TargetTopTF;//目标位置的上一个同级物体

	}

	public enum ExplainEnum
	{
		Top,
		Middle,
		Bottom
	}

	public enum HandEnum
	{
		Click,
		Drag
	}
    public enum TeachEnum
    {
        Game,
        NormalAttack,
        Skill1,
        Skill2,
        Pet,
        Start,
        PlayerUp,
        WeaponUp,
        SecondCapter,
        WeaponFreeAdvance,
        WingExperience,
        Dead,
        Resurgence,
        TeachMars

    }

    [Serializable]
    public class TeachStage
    {
        public TeachMove[] _teachMoves; //一个教学阶段的物体组
        public string ExplainString;//该阶段显示的文本
        public ExplainEnum _explainEnum;//教学文本的位置
        public HandEnum _handEnum;//手部的动作
        public bool FingerUp;//是否向上拖动
        public bool isPause;//是否暂停
        public bool isHideexplainTF;//是否隐藏文本显示框
    }
	#endregion

	#region 外部链接[编辑器赋值]
	public RectTransform BgRTF;
	public RectTransform HandParentRTF;
	public RectTransform HandRTF;
    public DoScale handDoScale;//点击时缩放
    public DoMoveRect handDoMoveRectDown;//拖拽动作     手从上往下
    public DoMoveRect handDoMoveRectUp;//拖拽动作     手从下往上
    public Text explainText;//说明文本
    public TeachStage[] gameTeachStages;
    public TeachStage[] AttackTeachStages;
    public TeachStage[] skill1TeachStages;
    public TeachStage[] skill2TeachStages;
    public TeachStage[] petTeachStages;
    public TeachStage[] startTeachStages;
    public TeachStage[] playerUpTeachStages;
    public TeachStage[] weaponUpTeachStages;
    public TeachStage[] secondCapterTeachStages;
    public TeachStage[] WeaponFreeAdvanceTeachStages;
    public TeachStage[] WingExperienceTeachStages;
    public TeachStage[] DeadTeachStages;
    public TeachStage[] ResurgenceTeachStages;
    public TeachStage[] TeachMarsTeachStages;

    TeachStage[] curTeachStages;

    public Transform explainTF;//说明文本 的家长 

    #endregion

    #region 外部链接[脚本控制]

    /// <summary>
    /// Only meaningful while isTeaching is true; it indexes curTeachStages.
    /// </summary>
    [NonSerialized]
	public int curStageI;//指示当前是那个教学阶段

    [NonSerialized]
    public TeachEnum curTeachEnum;//指示当前是那个教学

    [NonSerialized]
    public bool isTeaching;
    #endregion

    #region 内部链接
    Transform thisTF;
	Vector3 initHandTFV3;//手初始的坐标

    public Transform Upfinger;//手部上滑
    public Transform Downfinger;//手部下滑


    #endregion

    #region 外部函数


    void Awake()
	{
		thisTF = transform;
		// Captured once so each stage's hand animation starts from the same point.
		initHandTFV3 = HandParentRTF.position;
	}

	void OnEnable()
	{
		HandParentRTF.gameObject.SetActive(false);

        if (UiMgr.Self.gamePanel.gameObject.activeSelf)
        {
            UiMgr.Self.gamePanel.SetJoySticMove();
            UiMgr.Self.gamePanel.SetRunAttackMove();
            UiMgr.Self.gamePanel.SetAttackMove();
        }

	}


    public void SetStartTeach(TeachEnum teachEnum)
    {
        // A running tutorial blocks any other one; asking again for the same tutorial puts back
        // the current stage and restarts it from stage 0.
        if (isTeaching)
        {
            if (curTeachEnum == teachEnum)
            {
                SetHideTeach(curTeachStages[curStageI]);
                curStageI = 0;
            }
            else
            {
                return;
            }
        }
        else
        {
            curTeachEnum = teachEnum;
            curStageI = 0;
            isTeaching = true;
        }

        switch (teachEnum)
        {
            case TeachEnum.Game:
                curTeachStages = gameTeachStages;
                break;
            case TeachEnum.NormalAttack:
                curTeachStages = AttackTeachStages;
                break;
            case TeachEnum.Skill1:
                curTeachStages = skill1TeachStages;
                break;
            case TeachEnum.Skill2:
                curTeachStages = skill2TeachStages;
                break;
            case TeachEnum.Pet:
                curTeachStages = petTeachStages;
                break;
            case TeachEnum.Start:
                curTeachStages = startTeachStages;
                break;
            case TeachEnum.PlayerUp:
                curTeachStages = playerUpTeachStages;
                break;
            case TeachEnum.WeaponUp:
                curTeachStages = weaponUpTeachStages;
                break;
            case TeachEnum.SecondCapter:
                curTeachStages = secondCapterTeachStages;
                break;
            case TeachEnum.WeaponFreeAdvance:
                curTeachStages = WeaponFreeAdvanceTeachStages;
                break;
            case TeachEnum.WingExperience:
                curTeachStages = WingExperienceTeachStages;
                break;
            case TeachEnum.Dead:
                curTeachStages = DeadTeachStages;
                break;
            case TeachEnum.Resurgence:
                curTeachStages = ResurgenceTeachStages;
                break;
            case TeachEnum.TeachMars:
                curTeachStages = TeachMarsTeachStages;
                break;

            // An unknown value leaves curTeachStages unchanged, but with isTeaching already set to
            // true.
            default:
                return;
        }

        // An empty stage array ends the tutorial at once and hides the panel.
        if (curStageI < curTeachStages.Length)
        {
            gameObject.SetActive(true);
            SetShowCurTeach(curTeachStages[curStageI]);
        }
        else
        {
            isTeaching = false;
            gameObject.SetActive(false);
        }
    }

    public void SetCheckAndNextTeach(TeachEnum teachEnum)
    {
        if (isTeaching)
        {
            if (teachEnum != curTeachEnum)
            {
                return;
            }

            // The stage that just finished is at curStageI - 1, so it is restored before the next
            // one is shown.
            curStageI++;
        }
        else
        {
            return;
        }
        //清除上一个教学动作
        SetHideTeach(curTeachStages[curStageI - 1]);

        //检测教学是否结束
        if (curStageI < curTeachStages.Length)
        {
            gameObject.SetActive(true);
            SetShowCurTeach(curTeachStages[curStageI]);
        }
        else
        {
            isTeaching = false;
            gameObject.SetActive(false);
        }
    }

    public void SetHideLastTeach()
    {
        // This restores the current stage but leaves isTeaching and curStageI unchanged.
        SetHideTeach(curTeachStages[curStageI]);
        gameObject.SetActive(false);
    }
    #endregion

    #region 内部函数

    void SetHideTeach(TeachStage teachStage)
    {
        for (int i = 0; i < teachStage._teachMoves.Length; i++)
        {
            // The parent is restored before the sibling index, because a sibling index only
            // applies within the current parent.
            teachStage._teachMoves[i].TeachTF.SetParent(teachStage._teachMoves[i].OriginalParentTF);
            teachStage._teachMoves[i].TeachTF.localScale = Vector3.one;
            if (teachStage._teachMoves[i].OriginalTopTF == null)
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(0);
            else
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(teachStage._teachMoves[i].OriginalTopTF.GetSiblingIndex() + 1);
        }

        // Pause is released only when this stage set it, matching the SetPause(true) in
        // SetShowCurTeach.
        if (teachStage.isPause)
            TimeScale.SetPause(false);
    }

    void SetShowCurTeach(TeachStage teachStage)
    {
        int i = 0;

        for (i = 0; i < teachStage._teachMoves.Length; i++)
        {
            teachStage._teachMoves[i].TeachTF.SetParent(thisTF);
            // The hand always points at the first move's element. It moves from its initial spot
            // over 0.3 s, with SetUpdate(true) so the move still runs while time is paused.
            if (i == 0)
            {
                var instantPos = teachStage._teachMoves[i].TeachTF.position;
                // The z value is kept from the hand so the tween only changes the on-screen x and
                // y.
                instantPos.z = HandParentRTF.position.z;

                HandParentRTF.position = initHandTFV3;
                HandParentRTF.DOMove(instantPos, 0.3f).SetUpdate(true);

                HandParentRTF.gameObject.SetActive(true);
            }
            if (teachStage._teachMoves[i].TargetTopTF == null)
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(0);
            else
                teachStage._teachMoves[i].TeachTF.SetSiblingIndex(teachStage._teachMoves[i].TargetTopTF.GetSiblingIndex() + 1);
        }

        if (!teachStage.isHideexplainTF)
        {
            explainTF.gameObject.SetActive(true);
            explainText.text = teachStage.ExplainString;

            switch (teachStage._explainEnum)
            {
                case ExplainEnum.Top:
                    explainTF.localPosition = new Vector3(0, 150, 0);
                    break;

                case ExplainEnum.Middle:
                    explainTF.localPosition = new Vector3(0, -50, 0);
                    break;

                case ExplainEnum.Bottom:
                    explainTF.localPosition = new Vector3(0, -220, 0);
                    break;
            }
        }
        else
        {
            explainTF.gameObject.SetActive(false);
        }


        if (teachStage.FingerUp)
        {
            Upfinger.gameObject.SetActive(true);
            Downfinger.gameObject.SetActive(false);
        }
        else
        {
            Upfinger.gameObject.SetActive(false);
            Downfinger.gameObject.SetActive(true);

        }


        // A Click stage turns off both drag tweens and undoes the shrink of an earlier Drag stage.
        switch (teachStage._handEnum)
        {
            case HandEnum.Click:
                HandRTF.localPosition = new Vector3(20, -53, 0);
       
                HandParentRTF.localScale = Vector3.one;
                handDoScale.enabled = true;
                if (teachStage.FingerUp)
                {
                    handDoMoveRectUp.enabled = false;
                    handDoMoveRectDown.enabled = false;
                }
                else
                {
                    handDoMoveRectDown.enabled = false;
                    handDoMoveRectUp.enabled = false;
                }

                break;

            case HandEnum.Drag:
                // Drag shrinks the hand to 65%; a Click stage sets it back.
                HandParentRTF.localScale = new Vector3(0.65f, 0.65f, 1f);
                handDoScale.enabled = false;

                if (teachStage.FingerUp)
                {
                    handDoMoveRectUp.enabled = true;
                }
                else
                {
                    handDoMoveRectDown.enabled = true;
                }
                break;
        }

        // Pausing comes last, after the tween has been started with unscaled update.
        if (teachStage.isPause)
            TimeScale.SetPause(true);
    }

    #endregion
}
