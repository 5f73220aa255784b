/*
 * Pairs a hurtEffectType value with the effect prefabs set for it.
 */
using UnityEngine;
using KV;

//此腳本用於存放不同的硬幣等級所以不同的硬幣被攻擊特效
[System.Serializable]
public class HurtEffect
{
    public hurtEffectType hurtType;
    public GameObject[] effects;
}
