/*
 * Serializable wave table set in the inspector: each wave pairs enemy prefabs with a count for
 * each, plus an integer wait before the next wave.
 */
using UnityEngine;

/// <summary>
/// 無盡關卡攻擊腳本
/// </summary>
public class AttackEndlessChapter : MonoBehaviour
{
    [System.Serializable]
    public class wave
    {
        [System.Serializable]
        public class Enemy
        {
            public GameObject normalEnemyObj;
            public int num; //波次設定
        }

        public Enemy[] enemys;
        public int nextTime;     //切換下一波次所需時間
    }

    public wave[] waves;
}
