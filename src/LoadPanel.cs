/*
 * Loads a scene asynchronously while showing progress as a whole-number percentage on a child
 * Text. The panel hides itself once loading finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 加载界面：调用者先激活本界面再启动StartLoadScene，加载完成后本界面自己隐藏
/// </summary>
public class LoadPanel : MonoBehaviour
{
    Text progressText;

    void Awake()
    {
        progressText = transform.FindChild("Text").GetComponent<Text>();
    }

    public IEnumerator StartLoadScene(string sceneName)
    {
        AsyncOperation async = Application.LoadLevelAsync(sceneName);
        while (!async.isDone)
        {
            // Progress is truncated rather than rounded, so 0.456 is shown as 45%.
            progressText.text = (int)(async.progress * 100) + "%";
            yield return null;
        }
        // This runs only after isDone, so the panel stays visible for the whole load.
        gameObject.SetActive(false);
    }
}
