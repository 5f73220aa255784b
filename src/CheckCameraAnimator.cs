/*
 * Once this object's Animator completes one full cycle on layer 0, the object hides itself and the
 * player shows the win UI.
 */
using UnityEngine;

/// <summary>
/// 判斷施放勝利動畫後的時間
/// </summary>
public class CheckCameraAnimator : MonoBehaviour
{
    private Animator animator;
    private AnimatorStateInfo stateInfo;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Update()
    {
        stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        //如果動畫已經超過不同的一週期 & 主角不為空
        if (stateInfo.normalizedTime >= 1 && Player.self != null)
        {
            // Disabling stops later Update calls, so SetWinUI runs once per activation.
            gameObject.SetActive(false);
            Player.self.SetWinUI();
        }
    }
}
