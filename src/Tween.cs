/*
 * Three opening effects that replay each time their object is enabled. Each is a 0.3-second
 * DOTween on unscaled time, so it runs even when Time.timeScale is 0.
 */
using UnityEngine;
using DG.Tweening;

public class HorizontalMove : MonoBehaviour
{
    public bool isFromLeft;
    private RectTransform allTF;
    private Vector3 oriPos;
    void Awake()
    {
        allTF = this.GetComponent<RectTransform>();
        // Read once in Awake, so this anchored position is where every later slide ends.
        oriPos = allTF.anchoredPosition3D;
    }
    void OnEnable()
    {
        SetOpenEffect();
    }

    private void SetOpenEffect()
    {
        // Starts 960 units to the left or right with y and z kept, then slides back in.
        float offestX = isFromLeft ? -960 : 960;
        allTF.anchoredPosition3D = new Vector3(offestX, oriPos.y, oriPos.z);
        allTF.DOAnchorPos3D(oriPos, 0.3f).SetUpdate(true);
    }
}

public class SmallToBig : MonoBehaviour
{
    private Transform allTF;
    void Awake()
    {
        allTF = this.transform;
    }

    void OnEnable()
    {
        SetOpenEffect();
    }
    private void SetOpenEffect()
    {
        // Grows from zero to unit scale, not to any scale set in the editor.
        allTF.localScale = Vector3.zero;
        allTF.DOScale(Vector3.one, 0.3f).SetUpdate(true);
    }
}

public class VerticalMove : MonoBehaviour
{
    public bool isFromTop;
    private RectTransform allTF;
    private Vector3 oriPos;
    void Awake()
    {
        allTF = this.GetComponent<RectTransform>();
        oriPos = allTF.anchoredPosition3D;
    }
    void OnEnable()
    {
        SetOpenEffect();
    }

    private void SetOpenEffect()
    {
        // isFromTop starts at y 540, otherwise at -540, with x and z kept.
        float offestY = isFromTop ? 540 : -540;
        allTF.anchoredPosition3D = new Vector3(oriPos.x, offestY, oriPos.z);
        allTF.DOAnchorPos3D(oriPos, 0.3f).SetUpdate(true);
    }
}
