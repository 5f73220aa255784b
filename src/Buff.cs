/*
 * Serializable entry naming one of four stats, with the floats numBase and numAddWithLevel setting
 * its amount.
 */
using UnityEngine;
using System;

/// <summary>
/// 此腳本用於裝備獎勵和設定對應屬性
/// </summary>
[Serializable]
public class Buff
{
    public enum Type
    {
        MaxHp,
        Attack,
        Critical,
        Defense,
    }

    public Type type;
    public float numBase;
    public float numAddWithLevel;
}
