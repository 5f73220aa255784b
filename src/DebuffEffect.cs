using UnityEngine;
using KV;

[System.Serializable]
public class DebuffEffect
{
    public DeBuff Debuff;

    /// <summary>
    /// Hidden when Debuff is Null, so only real debuffs show an effect and duration.
    /// </summary>
    [VisibilityWithEnum("Debuff", false, (int)DeBuff.Null)]
    public GameObject effect;

    [VisibilityWithEnum("Debuff", false, (int)DeBuff.Null)]
    public float debuffTm;

    /// <summary>
    /// Shown only for Firing, together with the random range given by reducingNumMin and
    /// reducingNumMax.
    /// </summary>
    [VisibilityWithEnum("Debuff", true, (int)DeBuff.Firing)]
    public float intervalTm; //間隔時間

    /// <summary>
    /// Shown only for Forzen.
    /// </summary>
    [VisibilityWithEnum("Debuff", true, (int)DeBuff.Forzen)]
    public float reducingNum;

    [VisibilityWithEnum("Debuff", true, (int)DeBuff.Firing)]
    public int reducingNumMin; //用來設定亂數的最小數

    [VisibilityWithEnum("Debuff", true, (int)DeBuff.Firing)]
    public int reducingNumMax; //用來設定亂數的最大數
}
