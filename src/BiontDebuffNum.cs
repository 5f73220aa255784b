/*
 * Pairs a BiontType value with the DebuffEffect entries set for it.
 */
using UnityEngine;

//此腳本用於存放不同的Debuff所佔的等級
[System.Serializable]
public class BiontDebuffNum
{
    public BiontType biontType;
    public DebuffEffect[] DebuffEffects;
}
