/*
 * Shows or hides every transform in TargetTFs when this component is enabled or disabled, and each
 * event reads its own options from the serialized classes. Showing goes through Tool.SetCoroutine
 * with the configured delay, while hiding happens at once.
 */
using UnityEngine;
using DG.Tweening;

public class ChangeGameObject : MonoBehaviour
{

    public Transform[] TargetTFs;
    public OnEnableChange onEnableChange;
    public OnDisableChange onDisableChange;

    [System.Serializable]
    public class ShowTarget
    {
        public bool isShow;
        public float delayTime;
    }
    [System.Serializable]
    public class HideTarget
    {
        public bool isHide;
    }
    [System.Serializable]
    public class OnEnableChange
    {
        public ShowTarget showTarget;
        public HideTarget hideTarget;
    }
    [System.Serializable]
    public class OnDisableChange
    {
        public ShowTarget showTarget;
        public HideTarget hideTarget;
    }

    /// <summary>
    /// The show step runs before the hide step. With both flags on, the hide is immediate and the
    /// show is handed to Tool.SetCoroutine with delayTime.
    /// </summary>
    void OnEnable()
    {
        SetShowTarget(onEnableChange.showTarget);
        SetHideTarget(onEnableChange.hideTarget);
    }
    void OnDisable()
    {
        SetShowTarget(onDisableChange.showTarget);
        SetHideTarget(onDisableChange.hideTarget);
    }

    /// <summary>
    /// Nothing is scheduled when isShow is off, so delayTime is then ignored.
    /// </summary>
    void SetShowTarget(ShowTarget showTarget)
    {
        if (showTarget.isShow)
        {
            Tool.SetCoroutine(this, () =>
            {
                for (int i = 0; i < TargetTFs.Length; i++)
                {
                    TargetTFs[i].gameObject.SetActive(true);
                }
            }, showTarget.delayTime);
        }
    }
    void SetHideTarget(HideTarget hideTarget)
    {
        if (hideTarget.isHide)
        {
            for (int i = 0; i < TargetTFs.Length; i++)
            {
                TargetTFs[i].gameObject.SetActive(false);
            }
        }
    }
}
