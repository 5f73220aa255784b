/*
 * Drives one of two looping highlight effects on a button, chosen by isLightScal. With isLightScal
 * set, Awake saves lightScal's starting scale and color. OnEnable restores them and starts endless
 * unscaled tweens that grow it toward ScaleV3 and fade it to transparent white. OnDisable kills
 * those tweens and restores the saved values. Otherwise Update runs a frame-driven sweep over
 * lightMask timed by Tool.unscaledTime, so ToolUpdate must keep refreshing that value for the
 * sweep to advance.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 创建遮罩的两种闪动效果
/// </summary>
public class Btnmask : MonoBehaviour
{
    //任务按钮
    public Image[] lightMask;       //光照组件对象
    public float intervalTime = 0.1f;   //创建时间点
    public float lightFlashTime = 2f;   //闪烁时间
    private float intervalCreatTime;
    private bool isLightMove = true;

    //外部调用
    public Image lightScal;
    public bool isLightScal;
    public float time = 1;
    public Vector3 ScaleV3;
    private Vector3 InitV3;
    private Color color;

    bool isShow;
    private int maskI, j;
    float tempLightMoveTime;

    private void Start()
    {

    }

    private void Awake()
    {
        if (isLightScal)
        {
            InitV3 = lightScal.transform.localScale;
            color = lightScal.color;
        }
    }

    private void OnEnable()
    {
        intervalCreatTime = Tool.unscaledTime;
        if (isLightScal)
        {
            lightScal.color = color;
            lightScal.transform.localScale = InitV3;
            lightScal.transform.DOScale(ScaleV3, time).SetEase(Ease.Linear).SetLoops(-1).SetUpdate(true);
            lightScal.DOColor(new Color(1, 1, 1, 0), time).SetLoops(-1).SetUpdate(true);
        }
    }
    private void OnDisable()
    {
        if (isLightScal)
        {
            lightScal.transform.DOKill();
            lightScal.DOKill();
            lightScal.transform.localScale = InitV3;
            lightScal.color = color;
        }
    }

    private void Update()
    {
        if (isLightScal)
        {

        }
        else
        {
            showLightMask();
        }
    }

    /// <summary>
    /// Each sweep switches one mask on per intervalTime until all are on, then switches one off per
    /// interval until all are off. It then pauses for lightFlashTime seconds before starting again.
    /// With 3 masks and intervalTime 0.1, a full on-then-off pass takes about 0.6 s of unscaled
    /// time.
    /// </summary>
    private void showLightMask()
    {
        if (tempLightMoveTime >= lightFlashTime)
        {
            isLightMove = true;
            isShow = false;
            tempLightMoveTime = 0;
        }

        if (isLightMove)
        {
            if (isShow)
            {
                if (Tool.unscaledTime > intervalCreatTime + intervalTime)
                {
                    lightMask[maskI].gameObject.SetActive(false);
                    maskI++;
                    intervalCreatTime = Tool.unscaledTime;
                }
            }
            else
            {
                if (Tool.unscaledTime > intervalCreatTime + intervalTime)
                {
                    lightMask[maskI].gameObject.SetActive(true);
                    maskI++;
                    intervalCreatTime = Tool.unscaledTime;
                }
            }

            // maskI reaches the array length once per half pass. The first time it flips to the
            // hiding half, and the second time it stops movement and starts the pause count.
            if (maskI == lightMask.Length)
            {
                if (isShow)
                {
                    isLightMove = false;
                }
                else
                {
                    isShow = !isShow;
                }
                maskI = 0;
            }
        }
        else
        {
            tempLightMoveTime += Tool.unscaledDeltaTime;
        }
    }
}
