/*
 * Caches every Image on this object and its children, inactive ones included, and SetImaNum passes
 * them with the chosen sprite set to UiMgr.SetImageNumber to draw the number.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 伤害数字：子物体里的Image从左到右显示各位数字，数字图取自UiMgr的numSpriteEnum那一组
/// </summary>
public class UINumber : MonoBehaviour
{
    public UiMgr.NumSpriteEnum numSpriteEnum;
    Image[] numImages;

    void Awake()
    {
        numImages = GetComponentsInChildren<Image>(true);
    }

    public void SetImaNum(int num)
    {
        UiMgr.Self.SetImageNumber(num, numImages, numSpriteEnum, false, false);
    }
}
