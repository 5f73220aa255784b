/*
 * Fills the attached Text with the price of the item whose sdkId matches SdkId, read from ReadData
 * when the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PriceText : MonoBehaviour
{
    private Text tipText;


    public int SdkId;

    void Awake()
    {
        tipText = GetComponent<Text>();
        // Requires ReadData.self to be set and DicData filled first; an id missing from the
        // dictionary throws KeyNotFoundException.
        tipText.text = ReadData.self.DicData[SdkId].Price + "元";
    }
}
