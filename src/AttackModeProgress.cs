/*
 * Holds a remaining-wave text label and two private wave counters; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 攻击模式通知的进度界面
/// </summary>
public class AttackModeProgress : MonoBehaviour
{
    public Text RemainWaveText;
    private int curRemainWaveNum;
    private int curDataRemainWaveConvertNum;

}
