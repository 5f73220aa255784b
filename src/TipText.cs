/*
 * Fills its Text once in Awake with a buy prompt showing the price and name of SdkId's DicData
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipText : MonoBehaviour {
	Text tipText;
	public int SdkId;
	// Use this for initialization
	void Awake () {
		tipText = GetComponent<Text>();
		tipText.text = "是否花费"+ReadData.self.DicData[SdkId].Price+"元，立即购买"+ReadData.self.DicData[SdkId].name+"？";
	}
}
