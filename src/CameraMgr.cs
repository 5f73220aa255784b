/*
 * Moves the rig to the target each LateUpdate, adding one of three offsets chosen by the boss and
 * attack flags, unless it is stopped or has no target. Screen shake moves only the child camera,
 * through a DOTween shake. A separate object is toggled for the skill blackout.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 游戏摄像机：跟随目标，震屏，技能黑屏，攻击房间拉远
/// </summary>
public class CameraMgr : MonoBehaviour
{
    public static CameraMgr self;
    public Camera thisCamera;           //本物体的子物体，震屏只动它的本地坐标
    public GameObject skillCameraObj;   //技能黑屏摄像机
    public Vector3 runOffset;           //跑图时相对目标的位置
    public Vector3 attackOffset;        //攻击房间时拉远
    public Vector3 bossOffset;          //头目出场特写
    public float shakeTime = 0.3f;
    public Vector3 shakeStrength = new Vector3(0, 0.3f, 0);
    private Transform myTF;
    private Transform targetTF;
    private bool isStop, isAttack, isBoss;
    private Tweener shakeTweener;

    void Awake()
    {
        self = this;
        myTF = transform;
    }

    void LateUpdate()
    {
        if (isStop || targetTF == null)
        {
            return;
        }
        // The boss offset wins over the attack offset, which wins over the run offset. With both
        // isBoss and isAttack set, bossOffset is used.
        myTF.position = targetTF.position + (isBoss ? bossOffset : isAttack ? attackOffset : runOffset);
    }

    /// <summary>
    /// 设置跟随目标，isBossShow 为头目出场特写
    /// </summary>
    public void setTarget(Transform target, bool isBossShow)
    {
        targetTF = target;
        isBoss = isBossShow;
    }

    public void setCameraStop(bool isStop)
    {
        this.isStop = isStop;
    }

    public void setAttackCameraDepth(bool isAttack)
    {
        this.isAttack = isAttack;
    }

    public void skillCameraOpen(bool isShow)
    {
        skillCameraObj.SetActive(isShow);
    }

    public void shakeScreen()
    {
        // 上一次震动未结束时不叠加，免得摄像机偏离原位
        if (shakeTweener != null && shakeTweener.IsActive())
        {
            return;
        }
        // Shakes for shakeTime seconds with vibrato 10 and randomness 90, moving the child camera
        // so the rig's follow position is not disturbed.
        shakeTweener = thisCamera.DOShakePosition(shakeTime, shakeStrength, 10, 90);
    }
}
