/*
 * Hides the object after FireTime seconds when isHideWithTime is set. Awake keeps the configured
 * time, and OnEnable restores it, so every enable restarts the full countdown even though Update
 * counts FireTime down.
 */
using UnityEngine;

/// <summary>
/// 延时隐藏物体。主要用于创建技能
/// </summary>
public class SetSkillHide : MonoBehaviour
{

    public float FireTime;
    private float OriFireTimel;

    public bool isHideWithTime;

    private void Awake()
    {
        OriFireTimel = FireTime;
    }

    private void OnEnable()
    {
        FireTime = OriFireTimel;
    }

    void Update()
    {
        if (!isHideWithTime)
        {
            return;
        }
        FireTime -= Tool.deltaTime;
        if (FireTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
