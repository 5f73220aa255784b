using UnityEngine;
using KV;
using AttributeTool;

[System.Serializable]
public class DebuffEffect
{
    public DeBuff Debuff;

    /// <summary>
    /// Hidden when Debuff is NULL, so only real debuffs show an effect and duration.
    /// </summary>
    [VisibilityWithEnum("Debuff", false, (int)DeBuff.NULL)]
    public GameObject effect;

    [VisibilityWithEnum("Debuff", false, (int)DeBuff.NULL)]
    public float debuffTm;

    /// <summary>
    /// Shown only for 潑火, together with the random range given by reducingNumMin and
    /// reducingNumMax.
    /// </summary>
    [VisibilityWithEnum("Debuff", true, (int)DeBuff.潑火)]
    public float intervalTm; //間隔時間

    /// <summary>
    /// Shown only for 潑冰.
    /// </summary>
    [VisibilityWithEnum("Debuff", true, (int)DeBuff.潑冰)]
    public float reducingNum;

    [VisibilityWithEnum("Debuff", true, (int)DeBuff.潑火)]
    public int reducingNumMin; //用來設定亂數的最小數

    [VisibilityWithEnum("Debuff", true, (int)DeBuff.潑火)]
    public int reducingNumMax; //用來設定亂數的最大數
}
