/*
 * Shows one line of text and schedules the panel to hide after waitTime; each new tip restarts
 * that timer.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 短提示：显示一句话，waitTime秒后（不受暂停影响）自动隐藏
/// </summary>
public class TipPanel : MonoBehaviour
{
    public float waitTime = 1.5f;
    Text tipText;

    void Awake()
    {
        tipText = transform.FindChild("Text").GetComponent<Text>();
    }

    public void SetTip(string str)
    {
        // 先激活，Awake才会找到Text，协程才能启动
        gameObject.SetActive(true);
        tipText.text = str;
        // Cancels the previous tip's hide timer so that it cannot cut this tip short.
        StopAllCoroutines();
        this.SetCoroutine(() => gameObject.SetActive(false), waitTime, true);
    }
}
