using UnityEngine;

/// <summary>
/// 无尽攻击模式管理（此模式没有入口，只有 Data.attackEndlessMgr 引用）
/// </summary>
public class AttackEndlessMgr : MonoBehaviour
{
}
