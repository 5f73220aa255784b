/*
 * Drives a character's Animator between an idle and a start animation and reports when the start
 * animation is nearly done. PlayStart and PlayIdle set the ToStart parameter and reset
 * IsStartOver. Update then polls layer 0 each frame, and callers watch IsStartOver. self holds the
 * most recently awoken instance.
 */
using UnityEngine;

public class Mars : Biont
{
    public static Mars self;
    private Animator _animator;

    public enum StateEnum
    {
        Idle = 22,
        Start = 23,
    }


    public StateEnum curStateType;

    [System.NonSerialized]
    public bool IsStartOver;

    [System.NonSerialized]
    public bool IsShowSword;

    void Awake()
    {
        self = this;
        myTF = this.transform;
        _animator = this.GetComponentInChildren<Animator>();
    }

    void Update()
    {
        SetCheckAnimState();
    }

    #region StateAction
    private void SetCheckAnimState()
    {
        curAnimatorStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
        switch (curStateType)
        {
            case StateEnum.Start:
                {
                    // The IsName check keeps the flag from firing on the previous state's time
                    // while the animator is still transitioning. A normalizedTime of 0.8 is 80% of
                    // the way through the clip's first play.
                    if (!IsStartOver && curAnimatorStateInfo.normalizedTime >= 0.8f && curAnimatorStateInfo.IsName("Start"))
                    {
                        IsStartOver = true;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 切换动画
    /// </summary>
    /// <param name="stateEnum"></param>
    private void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case StateEnum.Start:
                {
                    _animator.SetBool("ToStart", true);
                }
                break;
            case StateEnum.Idle:
                {
                    _animator.SetBool("ToStart", false);
                }
                break;
        }
        curStateType = stateEnum;
    }

    public void PlayStart()
    {
        IsStartOver = false;
        SetAnimParam(StateEnum.Start);
    }

    public void PlayIdle()
    {
        IsStartOver = false;
        SetAnimParam(StateEnum.Idle);
    }

    #endregion
}
