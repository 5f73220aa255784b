/*
 * Writes this Text's label at wake from the price ReadData holds for SdkId.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnPrice : MonoBehaviour
{
    public int SdkId;
    private Text tipText;
    void Awake()
    {
        tipText = GetComponent<Text>();
        tipText.text = "<size=25>" + ReadData.self.DicData[SdkId].Price + "</size>元购买";
    }
}
