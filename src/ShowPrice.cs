/*
 * Shows one of two object groups depending on whether the stringent pricing display applies,
 * decided once when the object wakes.
 */
using UnityEngine;

public class ShowPrice : MonoBehaviour {

    public GameObject[] stringents;
    public GameObject[] looses;
	
	void Awake () 
    {
        Show();
	}

    void Show()
    {
        // Starts from UiMgr's flag; on Android a true GetBwc from PaymentSDK also forces the
        // stringent display.
        bool bStringentPrice = UiMgr.Self.isStringentPrice;
        if (Application.platform == RuntimePlatform.Android && 
            PaymentSDK.getInstance.GetBwc())
        {
            bStringentPrice = true;
        }
        // The two groups are always set opposite, so exactly one is visible.
        for (int i = 0; i < stringents.Length; i++)
        {
            stringents[i].SetActive(bStringentPrice);
        }
        for (int i = 0; i < looses.Length; i++)
        {
            looses[i].SetActive(!bStringentPrice);
        }
    }
}
