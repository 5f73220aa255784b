/*
 * Plays one tip: the text starts 100 units below its set position, rises 400 units over one
 * second, then fades out and calls the given callback.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ShowWordTips : MonoBehaviour 
{
    public Text wordTip;
    public RectTransform thisTF;
    System.Action endAction;
    public void ShowWordTip(string tip,System.Action action)
    {
        gameObject.SetActive(true);
        // The net effect is that the tip ends 300 units above where the caller placed it.
        thisTF.anchoredPosition3D = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y-100, thisTF.anchoredPosition3D.z);
        wordTip.text = tip;
        endAction = action;
        gameObject.transform.GetComponent<CanvasGroup>().alpha = 1;
        StartCoroutine(wordAni());
    }
    IEnumerator wordAni()
    {
        thisTF.DOAnchorPos3D(thisTF.anchoredPosition3D+new Vector3(0,400,0),1f);
        yield return StartCoroutine(Data.self.GameDelayTime(1));
        transform.GetComponent<CanvasGroup>().alpha = 1.0f;
        // Alpha drops by 0.05 per frame, so the fade takes about 20 frames. A 0.3 wait through
        // Data.self.GameDelayTime follows before the object is deactivated and endAction runs.
        while (transform.GetComponent<CanvasGroup>().alpha > 0)
        {
            transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            yield return null;
        }
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        thisTF.gameObject.SetActive(false);
        if(endAction!=null)
        {
            endAction();
        }
    }
}
