/*
 * Keeps state shared by characters, such as body centre, death, debuff and ground or wall contact
 * flags. The SetReceiveAttack overloads each add one default and pass the call on, ending at the
 * empty virtual six-argument form, and SetShadow places a shadow under the body.
 */
using UnityEngine;

//生物，所有角色的父类，负责一些公共的逻辑，包括死亡等
public class Biont : MonoBehaviour
{
    #region Value
    [System.NonSerialized]
    public Transform myTF; //自己的transform组件

    public AnimatorStateInfo curAnimatorStateInfo; //当前动作的动画信息
    [System.NonSerialized]
    public Vector3 bodyCenterV3; //身体中心位置
    public Transform shadowTF; //阴影
    [System.NonSerialized]
    public bool isDead; //是否已死亡

    //当前身上的debuff状态
    [System.NonSerialized]
    public DeBuff curDebuffType;
    [System.NonSerialized]
    public bool isCollideGround; //是否已碰到地面（用以处理空中浮空角色掉下地面的表现）
    [System.NonSerialized]
    public bool isCollideWall; //是否已碰到墙壁（用以处理空中浮空角色撞击墙壁的表现）

    #endregion
 

    #region 方法
    // 设置受击type：计算伤害，然后出现受击动作，受击特效，死亡则出现死亡动画。
    public virtual void SetReceiveAttack(int attack, Vector3 force) { SetReceiveAttack(attack, force, false); }

    public virtual void SetReceiveAttack(int attack, Vector3 force, bool isCrit) { SetReceiveAttack(attack, force, isCrit, hurtEffectType.Normal); }

    public virtual void SetReceiveAttack(int attack, Vector3 force, bool isCrit, hurtEffectType hurtType) { SetReceiveAttack(attack, force, isCrit, hurtType, DeBuff.Null); }

    public virtual void SetReceiveAttack(int attack, Vector3 force, bool isCrit, hurtEffectType hurtType, DeBuff deBuff) { SetReceiveAttack(attack, force, isCrit, hurtType, deBuff, false); }

    /// <summary>
    /// Empty here, so a Biont that does not override it ignores hits; calls through the shorter
    /// overloads arrive with isCrit false, hurtType Normal, deBuff Null and isAddForceToBoss false.
    /// </summary>
    public virtual void SetReceiveAttack(int attack, Vector3 force, bool isCrit, hurtEffectType hurtType, DeBuff deBuff, bool isAddForceToBoss)
    {

    }

    /// <summary>
    /// 设置阴影
    /// </summary>
    public void SetShadow()
    {
        if (shadowTF == null)
            return;

        //发射一条射线，确认角色脚下是否有障碍物
        RaycastHit hit;
        // Casts straight down for up to 300 units, hitting only layers in
        // Data.self.sceneLayerMask, starting from whatever bodyCenterV3 currently holds.
        if (Physics.Raycast(bodyCenterV3, -Vector3.up, out hit, 300, (int)Data.self.sceneLayerMask))
        {
            // The 0.03 lift keeps the shadow just above the hit surface instead of level with it.
            shadowTF.position = hit.point + Vector3.up * 0.03f;
        }
        else
        {
            // With nothing hit within range, the shadow is placed at the ray's far end, 300 units
            // below the body centre.
            shadowTF.position = bodyCenterV3 - Vector3.up * 300;
        }
    }

    #endregion
}
