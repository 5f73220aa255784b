/*
 * showUp activates the panel with only the advance child shown when isAdv is true, otherwise only
 * the upgrade child, and schedules the panel to hide after waitTime.
 */
using UnityEngine;

/// <summary>
/// 升级/进阶成功提示，waitTime秒后（不受暂停影响）自动隐藏
/// </summary>
public class UpPanel : MonoBehaviour
{
    public float waitTime = 1.5f;
    GameObject upTF;    //升级成功
    GameObject advTF;   //进阶成功

    void Awake()
    {
        upTF = transform.FindChild("up").gameObject;
        advTF = transform.FindChild("adv").gameObject;
    }

    public void showUp(bool isAdv)
    {
        gameObject.SetActive(true);
        upTF.SetActive(!isAdv);
        advTF.SetActive(isAdv);
        this.SetCoroutine(() => gameObject.SetActive(false), waitTime, true);
    }
}
